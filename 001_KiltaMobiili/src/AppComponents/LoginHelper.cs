/*
 * Runs the steps that follow a successful authentication and then opens the first page. DoLogin
 * replaces the shared DataManager with one built from the web API URL, the authentication token
 * and the user's TahoId. It then creates fresh user settings, loads app resources from the network
 * when enabled, runs the OnLogin hook, fills the settings and registers the push token. The order
 * matters: LoadAppResources writes into DataManager.Instance, so that instance must already exist.
 */
using KiltaMobiili.Asetukset;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BLL;
using KiltaMobiili.Settings;
using KiltaMobiili.WebApi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace KiltaMobiili.AppComponents
{
    public class LoginHelper
    {
        private readonly AsetuksetBase _asetukset;

        protected readonly KiltaAuthenticationManager kiltaAuthenticationManager;

        public LoginHelper(AsetuksetBase asetukset, KiltaAuthenticationManager kiltaAuthenticationManager)
        {
            _asetukset = asetukset;
            this.kiltaAuthenticationManager = kiltaAuthenticationManager;
        }

        /// <summary>
        /// Suorittaa kirjautumisen sovellukseen
        /// </summary>
        public async Task DoLogin()
        {
            // The last argument is a one-hour TimeSpan (1 h, 0 min, 0 s).
            DataManager.Instance = new DataManager(_asetukset.WebApiUrl, kiltaAuthenticationManager.AuthenticationToken, kiltaAuthenticationManager.UserData.TahoId, new TimeSpan(1, 0, 0));
            UserSettings.KayttajanAsetukset = new UserSettings();

            if (_asetukset.LadataanSovelluksenResurssitVerkosta)
            {
                await LoadAppResources();
            }

            await OnLogin();
            await UserSettings.KayttajanAsetukset.TaytaAsetukset();

            // Push registration is skipped when the stored device token is empty.
            if (_asetukset.PushviestitKaytossa && PersistentSettings.DeviceToken != string.Empty)
            {
                await UpdateDevicePushToken(PersistentSettings.DeviceToken);
            }

            if (App.LaunchedFromPushNotification)
            {
                // The flag is cleared first, so a later login in the same session goes to the
                // front page instead.
                App.LaunchedFromPushNotification = false;
                var messagePage = _asetukset.PageManager.GetMessagesPage();
                var frontPage = _asetukset.PageManager.GetFrontPage();

                await Application.Current.MainPage.Navigation.PushAsync(messagePage);
                // Placing the front page beneath the messages page makes back navigation return to
                // the front page.
                Application.Current.MainPage.Navigation.InsertPageBefore(frontPage, messagePage);
            }
            else
            {
                await Application.Current.MainPage.Navigation.PushAsync(_asetukset.PageManager.GetFrontPage());
            }
        }

        private async Task LoadAppResources()
        {
            var resourcesRepository = new AppResourcesUnifiedRepository(_asetukset.WebApiUrl, kiltaAuthenticationManager.AuthenticationToken);
            ApiResult<IEnumerable<AppResource>> result = await resourcesRepository.GetResources();

            // On failure, AppResources keeps whatever the new DataManager set. ToDictionary throws
            // if two resources share a key.
            if (result.StatusOk)
            {
                DataManager.Instance.AppResources = result.Result.ToDictionary(x => x.Key, y => y.Value);
            }
        }

        /// <summary>
        /// Override point for subclasses; it runs after resources load and before user settings are
        /// filled.
        /// </summary>
        protected virtual async Task OnLogin()
        {  }

        public static async Task UpdateDevicePushToken(string token)
        {
            // Static and reads everything from KiltaAppContext, so it works without a LoginHelper
            // instance; does nothing when no user is authenticated.
            if (KiltaAppContext.Current.KiltaAuthenticationManager.UserIsAuthenticated)
            {
                var webConnector = new TahoWebRepository(AsetuksetBase.HaeAsetukset().WebApiUrl, KiltaAppContext.Current.KiltaAuthenticationManager.AuthenticationToken);
                await webConnector.UpdatePushToken(token, KiltaAppContext.Current.KiltaAuthenticationManager.UserData.TahoId, UiUtils.GetCurrentPlatform());
            }
        }
    }
}
