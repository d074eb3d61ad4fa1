/*
 * Handles login. CheckAuthentication signs in silently with stored credentials, and
 * LoginWithDetails signs in with membership number, surname and birth date. Validation comes from
 * the injected IValidationService, the connection check from NetworkHelper, and the authentication
 * state from KiltaAuthenticationManager. Some login result codes mean the user has not finished
 * registering. For those, the method opens the registration page or the code-entry page instead of
 * reporting an error. Other failures show a localized message through Virheviesti and Failed.
 */
using Garvivel.AppComponents;
using Garvivel.BLL;
using Garvivel.Language;
using Garvivel.Views;
using System;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace Garvivel.ViewModels
{
    public class LoginGarvivelViewModel : ViewModelBase
    {
        /// <summary>
        /// This is called before any network work, so input that fails validation never triggers a
        /// login request.
        /// </summary>
        private readonly IValidationService _validationService;
        private readonly KiltaAuthenticationManager _kiltaAuthenticationManager;
        private readonly NetworkHelper _networkHelper;

        private string jasennumero;
        private string sukunimi;
        private DateTime syntymaAika;
        private bool _isValid;
        private bool _failed;
        private string _virheviesti;

        public LoginGarvivelViewModel(KiltaAuthenticationManager kiltaAuthenticationManager, NetworkHelper networkHelper,
            IValidationService validationService)
        {
            _kiltaAuthenticationManager = kiltaAuthenticationManager;
            _networkHelper = networkHelper;
            _validationService = validationService;
        }

        #region Tietosidonnaiset

        public String Jasennumero
        {
            get => jasennumero;
            set
            {
                jasennumero = value;
                OnPropertyChanged(nameof(Jasennumero));
            }
        }

        public String Sukunimi
        {
            get => sukunimi;
            set
            {
                sukunimi = value;
                OnPropertyChanged(nameof(Sukunimi));
            }
        }

        public DateTime SyntymaAika
        {
            get => syntymaAika;
            set
            {
                syntymaAika = value;
                OnPropertyChanged(nameof(SyntymaAika));
            }
        }

        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }

        public bool Failed
        {
            get => _failed;
            set
            {
                _failed = value;
                OnPropertyChanged(nameof(Failed));
            }
        }

        public String Virheviesti
        {
            get => _virheviesti;
            set
            {
                _virheviesti = value;
                OnPropertyChanged(nameof(Virheviesti));
            }
        }

        #endregion

        /// <summary>
        /// Yrittää kirjautua sisään tallennettujen kirjautumistietojen avulla
        /// </summary>
        /// <returns>True, jos sisäänkirjautuminen onnistui</returns>
        public async Task<bool> CheckAuthentication()
        {
            IsBusy = true;
            bool ok = false;

            // The shared user name is cleared at the start of every call, before either branch
            // runs.
            AppUserData.UserName = null;

            if (_kiltaAuthenticationManager.UserIsAuthenticated)
            {
                // When offline, the reload is skipped and the stored authentication is used as it
                // is, so login can still succeed.
                if (_networkHelper.IsConnectionAvailable())
                {
                    await _kiltaAuthenticationManager.ReloadUserData();
                }
                // Authentication is checked again after the reload, so a reload that leaves the
                // user unauthenticated ends with false.
                if (_kiltaAuthenticationManager.UserIsAuthenticated)
                {
                    await LoginHelperGarvivel.DoLoginLogic(Asetukset.WebApiUrl, _kiltaAuthenticationManager);
                    ok = true;
                }
            }
            IsBusy = false;

            return ok;
        }

        public async Task<Boolean> LoginWithDetails()
        {
            // A validation failure returns false without setting Failed or Virheviesti.
            if (!_validationService.Validate())
            {
                return false;
            }

            // Without a connection, the method shows the no-connection message and stops before
            // IsBusy is set.
            if (!_networkHelper.IsConnectionAvailable())
            {
                Virheviesti = KiltaMobiili.Language.LanguageManager.Messages.EiVerkkoyhteytta;
                Failed = true;
                return false;
            }

            IsBusy = true;
            var helper = new LoginHelperGarvivel(Asetukset);
            var result = await helper.DoLoginWithDetails(Jasennumero, Sukunimi, SyntymaAika,
                _kiltaAuthenticationManager);
            IsBusy = false;

            // A null result gets the generic login-failed message.
            if (result != null)
            {
                switch (result.StatusCode)
                {
                    case ApiResultStatusCode.Ok:
                        // On success Failed is cleared, but Virheviesti keeps any earlier text.
                        Failed = false;
                        return true;
                    // The member exists but has not registered, so the registration page opens,
                    // prefilled with the entered details. The method returns false, and Failed is
                    // left unchanged.
                    case ApiResultStatusCode.MobiilikorttiKayttajaEiVielaRekisteroitynyt:
                        await SiirryRekisteroitymiseen();
                        return false;
                    // This status and the invalid phone or email status both lead to the
                    // code-entry page, which continues registration with the entered details.
                    case ApiResultStatusCode.MobiilikorttiKayttajaUnconfirmed:
                        await SiirryJatkamaanRekisteroitymista();
                        return false;
                    case ApiResultStatusCode.MobiilikorttiInvalidPhoneNumberOrEmail:
                        await SiirryJatkamaanRekisteroitymista();
                        return false;
                    default:
                        // Any other status gets a mapped message and then falls through to set
                        // Failed.
                        Virheviesti = AnnaVirheviesti(result.StatusCode);
                        break;
                }
            }
            else
            {
                Virheviesti = KiltaMobiili.Language.LanguageManager.Messages.KirjautuminenEpaonnistui;
            }
            Failed = true;
            return false;
        }

        private async Task SiirryRekisteroitymiseen()
        {
            // Only the membership number, birth date and surname are prefilled. The registration
            // page asks for the rest.
            await Application.Current.MainPage.Navigation.PushAsync(new RegisterGarvivel(new MobiilikorttiKayttaja
                {
                    Jasennumero = Jasennumero,
                    Syntymaaika = SyntymaAika,
                    Sukunimi = Sukunimi
                }));
        }

        private async Task SiirryJatkamaanRekisteroitymista()
        {
            await Application.Current.MainPage.Navigation.PushAsync(new SyotaKoodi(Jasennumero, SyntymaAika, Sukunimi));
        }

        /// <summary>
        /// Maps a status code to a message. For example, MobiilikorttiValidityExpired gives the
        /// membership-ended message, and any code not listed gives the generic login-failed
        /// message.
        /// </summary>
        private String AnnaVirheviesti(ApiResultStatusCode code)
        {
            var messages = KiltaMobiili.Language.LanguageManager.Messages;
            var customContent = LanguageManagerGarvivel.CustomContent;

            switch (code)
            {
                case ApiResultStatusCode.MobiilikorttiKayttajaDeleted:
                    return customContent.KayttooikeusOnPeruttu;
                case ApiResultStatusCode.MobiilikorttiKayttajaNotFound:
                    return customContent.AnnettuaJasennumeroaEiOleOlemassa;
                case ApiResultStatusCode.MobiilikorttiValidityExpired:
                    return messages.KirjautuminenEpaonnistuiJasenyysPaattynyt;
                default:
                    return messages.KirjautuminenEpaonnistui;
            }
        }

    }
}
