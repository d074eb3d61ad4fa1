/*
 * Runs the login flows and finishes each successful one by loading the user's data.
 * LoginWithCredentials uses the member number and password the user typed.
 * LoginDirectlyByUsingOldCredentials reuses a stored Normal-type token. LoginDirectlyByLoadingTaho
 * skips authentication and only loads the data. Every successful path ends in GetTahoData. It
 * copies the OAuthManager tokens and the loaded user data into the authentication manager
 * singleton and then runs LoginHelper.DoLogin. Failures clear IsBusy and show KiltaNotificator's
 * error for the HTTP status.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.Language;
using KiltaMobiili.Settings;
using KiltaMobiili.ViewModels;
using KiltaMobiili.WebApi;
using System;
using System.Threading.Tasks;
using Evdanor.Asetukset;
using Evdanor.Language;
using Xamarin.Essentials;

namespace Evdanor.ViewModels
{
    public class LoginKirjautuminenViewModelEvdanor : LoginKirjautuminenViewModel
    {
        public LoginKirjautuminenViewModelEvdanor(KiltaAuthenticationManager kiltaAuthenticationManager, NetworkHelper networkHelper) : base(kiltaAuthenticationManager, networkHelper)
        {
        }

        /// <summary>
        /// True when OAuthManager holds a refresh token, whatever its value.
        /// </summary>
        public bool HasRenewToken()
        {
            return (OAuthManager.Instance().RefreshToken != null);
        }

        /// <summary>
        /// Only a Normal-type token counts as reusable credentials. Its Data is later sent as the
        /// password.
        /// </summary>
        public bool HasOldCredentials()
        {
            return (KiltaAuthenticationManager.AuthenticationToken != null && KiltaAuthenticationManager.AuthenticationToken.Type == KiltaMobiili.BLL.TokenType.Normal);
        }

        /// <summary>
        /// Member number is checked before password, so only the first missing field is shown. Null
        /// and empty fail, while a whitespace-only value passes.
        /// </summary>
        protected override bool Validate()
        {
            IsVirheVisible = false;

            if (string.IsNullOrEmpty(Jasennumero))
            {
                Virhe = LanguageManager.Messages.JasennumeroPakollinen;
                IsVirheVisible = true;
                return false;
            }

            if (string.IsNullOrEmpty(Salasana))
            {
                Virhe = LanguageManager.Messages.SalasanaPakollinen;
                IsVirheVisible = true;
                return false;
            }

            return true;
        }

        public async Task<bool> LoginDirectlyByLoadingTaho()
        {
            IsBusy = true;
            return await GetTahoData();
        }

        public async Task<bool> LoginWithCredentials()
        {
            // A validation failure shows the inline error and also an Unauthorized notification,
            // without contacting the server.
            if (!Validate())
            {
                KiltaNotificator.DisplayError(System.Net.HttpStatusCode.Unauthorized);
                return false;
            }
            IsBusy = true;
            // Failed and Virheviesti are reset so that state from an earlier attempt does not show
            // during this one.
            Failed = false;
            Virheviesti = null;

            // The installation GUID is sent with the credentials on every login.
            var httpStatusCode = await OAuthManager.Instance().LoginWithCredentials(Jasennumero, Salasana, PersistentSettings.InstallationGuid);

            Failed = httpStatusCode != System.Net.HttpStatusCode.OK;
            if (Failed)
            {
                IsBusy = false;
                KiltaNotificator.DisplayError(httpStatusCode);

            }
            else
            {
                return await GetTahoData();
            }
            return false;
        }

        public async Task<bool> LoginDirectlyByUsingOldCredentials()
        {
            // This needs UserData and AuthenticationToken to be set, as HasOldCredentials checks
            // for the token. Unlike the other entry points, it does not set IsBusy before the
            // request.
            var httpStatusCode = await OAuthManager.Instance().LoginWithCredentials(KiltaAuthenticationManager.UserData.Jasentunniste, KiltaAuthenticationManager.AuthenticationToken.Data, PersistentSettings.InstallationGuid);

            Failed = httpStatusCode != System.Net.HttpStatusCode.OK;
            if (Failed)
            {
                IsBusy = false;
                KiltaNotificator.DisplayError(httpStatusCode);
            }
            else
            {
                return await GetTahoData();
            }

            return false;
        }

        private async Task<bool> GetTahoData()
        {
            // The repository is created here without a token argument.
            var repo = new TahoWebRepository(AsetuksetBase.HaeAsetukset().WebApiUrl);

            var result = await repo.Get();

            if (result.StatusOk)
            {
                var authManager = KiltaAuthenticationManager.GetInstance();
                // Tokens and user data are copied before DoLogin, and DoLogin gets the same
                // singleton, so it works with the session that was just established.
                authManager.AuthenticationToken = OAuthManager.Instance().AuthenticationToken;
                authManager.RefreshToken = OAuthManager.Instance().RefreshToken;
                authManager.UserData = result.Result;

                await new LoginHelper(AsetuksetBase.HaeAsetukset(), KiltaAuthenticationManager.GetInstance()).DoLogin();
                IsBusy = false;
                return true;
            }
            else
            {
                IsBusy = false;
                KiltaNotificator.DisplayError(result.HttpStatusCode);
            }

            return false;
        }
    }
}
