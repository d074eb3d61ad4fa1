/*
 * Drives the username-and-password sign-in screen and the start-up checks for a session that is
 * already signed in. A button tap runs HandleLogin, which checks the credentials and turns the
 * status code into an error text. On success it runs PostLoginProcedures, which reloads user data
 * and then lets LoginHelper finish the login. HandleAuthenticationAndNotificationTasks first
 * enforces the phone lock requirement and can stop at a server notice about versions or outages;
 * otherwise it reloads data and finishes the same way. The protected virtual methods let
 * subclasses replace the credential check, the data reload and the tap handling, while the
 * remaining properties turn sign-in page settings into link texts and visibility flags.
 */
using KiltaMobiili.Language;
using Newtonsoft.Json;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using static Toasts.Forms.Plugin.Abstractions.ToastEnums;

namespace KiltaMobiili.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Käyttäjän hallinta.
        /// </summary>
        protected KiltaAuthenticationManager KiltaAuthenticationManager;

        /// <summary>
        /// Used only in the start-up flow, to skip network steps when no connection is reported.
        /// </summary>
        protected NetworkHelper networkHelper;

        private string username;
        private string password;
        private string virhe;
        private bool isVirheVisible;
        private bool isButtonEnabled;

        /// <summary>
        /// Get-only and created in the constructor, so the bound command stays the same instance
        /// for the lifetime of the view model.
        /// </summary>
        public ICommand LoginCommand { get; }

        public LoginViewModel(KiltaAuthenticationManager kiltaAuthenticationManager, NetworkHelper networkHelper)
        {
            LoginCommand = new Command(HandleLogin);
            KiltaAuthenticationManager = kiltaAuthenticationManager;
            this.networkHelper = networkHelper;
        }

        /// <summary>
        /// Käyttäjätunnus.
        /// </summary>
        public string Username
        {
            get { return username; }
            set
            {
                username = value;
                OnPropertyChanged("Username");
            }
        }

        /// <summary>
        /// Salasana.
        /// </summary>
        public string Password
        {
            get { return password; }
            set
            {
                password = value;
                OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Virheilmoitus.
        /// </summary>
        public string Virhe
        {
            get { return virhe; }
            set { virhe = value; OnPropertyChanged("Virhe"); }
        }

        /// <summary>
        /// Näytä virheilmoitus.
        /// </summary>
        public bool IsVirheVisible
        {
            get { return isVirheVisible; }
            set { isVirheVisible = value; OnPropertyChanged("IsVirheVisible"); }
        }

        /// <summary>
        /// Kirjautu nappi
        /// </summary>
        public bool IsButtonEnabled
        {
            get { return isButtonEnabled; }
            set { isButtonEnabled = value; OnPropertyChanged("IsButtonEnabled"); }
        }



        /// <summary>
        /// Käsittelee login napin painalluksen.
        /// </summary>
        protected virtual async void HandleLogin()
        {
            IsBusy = true;
            ApiResult<Taho> apiResult = await CheckCredentialsAndSaveUserData();
            // The two checks below split failures: JasenyysPaattynyt gets the ended-membership
            // text, any other non-Ok code gets the generic text, and Ok leaves Virhe as it was.
            if (apiResult.StatusCode == ApiResultStatusCode.JasenyysPaattynyt)
            {
                Virhe = LanguageManager.Messages.KirjautuminenEpaonnistuiJasenyysPaattynyt;
            }
            if (apiResult.StatusCode != ApiResultStatusCode.Ok && apiResult.StatusCode != ApiResultStatusCode.JasenyysPaattynyt)
            {
                Virhe = LanguageManager.Messages.KirjautuminenEpaonnistui;
            }
            // Visibility follows StatusOk rather than StatusCode; on success an old Virhe value
            // stays stored but hidden.
            IsVirheVisible = !apiResult.StatusOk;
            if (apiResult.StatusOk)
            {
                await PostLoginProcedures();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Overridable credential check; this base version sends Username and Password with the
        /// OAuth flag off.
        /// </summary>
        protected virtual async Task<ApiResult<Taho>> CheckCredentialsAndSaveUserData()
        {
            return await KiltaAuthenticationManager.DoLoginGetResult(Username, Password, false);
        }

        /// <summary>
        /// Hakee palvelimelta varoitustiedotuksen.
        /// </summary>
        /// <returns></returns>
        public async Task<ServerNotificationData> HasServerNotification()
        {
            // The request carries the runtime platform name and App.AppVersion, so the server can
            // answer per platform and version.
            var apiResult = await new AppUpdateWebRepository(Asetukset.WebApiUrl).GetVersionInfo(Device.RuntimePlatform, App.AppVersion);
            ServerNotificationData serverNotificationData = new ServerNotificationData();
            // Enum.TryParse matches case-sensitively; a name that MobileAppVersionStatusCode does
            // not define leaves the data object untouched.
            if (apiResult.StatusOk && Enum.TryParse(apiResult.Result.StatusCode, out MobileAppVersionStatusCode statusCode))
            {
                // Each recognized status code fills title, content and Type; a store button is set
                // only in the two update cases.
                switch (statusCode)
                {
                    // Update suggested: the button opens the iOS store address on iOS and the
                    // Google Play address on every other platform.
                    case MobileAppVersionStatusCode.SuostutellaanPaivityksuetta:
                        serverNotificationData.NotificationTitle = LanguageManager.Messages.UusiVersioSaatavilla;
                        serverNotificationData.NotificationContent = LanguageManager.Messages.UusiVersioSisalto;
                        serverNotificationData.NotificationButtonText = LanguageManager.Messages.MeneSovelluskauppaan;
                        serverNotificationData.ButtonAction = () =>
                        {
                            Launcher.OpenAsync(new Uri(Device.RuntimePlatform == Device.iOS ? AsetuksetBase.HaeAsetukset().ITunesUrl : AsetuksetBase.HaeAsetukset().GooglePlayUrl));
                        };
                        serverNotificationData.Type = ServerNotificationData.NotificationType.UpdateAvailable;
                        break;
                    // Update required: same title and store button as above, with a different
                    // content text and Type UpdateRequired.
                    case MobileAppVersionStatusCode.PaivitysVaaditaan:
                        serverNotificationData.NotificationTitle = LanguageManager.Messages.UusiVersioSaatavilla;
                        serverNotificationData.NotificationContent = LanguageManager.Messages.JatkaaksesiKayttoa;
                        serverNotificationData.NotificationButtonText = LanguageManager.Messages.MeneSovelluskauppaan;
                        serverNotificationData.ButtonAction = () =>
                        {
                            Launcher.OpenAsync(new Uri(Device.RuntimePlatform == Device.iOS ? AsetuksetBase.HaeAsetukset().ITunesUrl : AsetuksetBase.HaeAsetukset().GooglePlayUrl));
                        };
                        serverNotificationData.Type = ServerNotificationData.NotificationType.UpdateRequired;
                        break;
                    // Free-form notice: the content is the server's MobileAppVersionInfo text,
                    // which is null when the nested result is null, and no button is set.
                    case MobileAppVersionStatusCode.ViestiMista:
                        serverNotificationData.NotificationTitle = LanguageManager.Messages.Huomio;
                        serverNotificationData.NotificationContent = apiResult.Result.Result?.MobileAppVersionInfo;
                        serverNotificationData.Type = ServerNotificationData.NotificationType.NotificationAvailable;
                        break;
                    // System outage: a fixed problem text with Type Blocked and no button.
                    case MobileAppVersionStatusCode.JarjestelmaHairio:
                        serverNotificationData.NotificationTitle = LanguageManager.Messages.Ongelma;
                        serverNotificationData.NotificationContent = LanguageManager.Messages.JarjestelmaHairio;
                        serverNotificationData.Type = ServerNotificationData.NotificationType.Blocked;
                        break;
                    // No update needed, and any defined code not listed above, return the data
                    // object with the defaults of ServerNotificationData.
                    case MobileAppVersionStatusCode.PaivitysEiTarvitse:
                        break;
                    default:
                        break;
                }
            }
            return serverNotificationData;
        }

        /// <summary>
        /// Suorittaa tarvittavat tehtävät, esim login, notifikaatioden tarkastus jne.
        /// </summary>
        /// <returns></returns>
        public async Task HandleAuthenticationAndNotificationTasks()
        {
            IsBusy = true;
            // A stored session without the required phone lock code is invalidated here, after an
            // alert. The second UserIsAuthenticated check then fails and the method only clears
            // IsBusy.
            if (KiltaAuthenticationManager.UserIsAuthenticated)
            {
                if (!IsPassCode(true))
                {
                    await KiltaAuthenticationManager.InvalidateAuthentication();
                }
            }
            if (KiltaAuthenticationManager.UserIsAuthenticated)
            {
                bool shouldContinue = true;

                // shouldContinue stays true when notifications are disabled or no connection is
                // reported, so the notice check is skipped rather than blocking start-up.
                if (Asetukset.ServerNotificationsEnabled)
                {
                    // Serveriltä varoitustiedotus käytössä.
                    if (networkHelper.IsConnectionAvailable())
                    {
                        // Verkkoyhteys toimii
                        shouldContinue = !await CheckServerNotifications();
                    }
                }
                if (shouldContinue) 
                { 
                    // The connection check gates only this reload; PostLoginProcedures below calls
                    // ReloadUserData itself before LoginHelper runs.
                    if (networkHelper.IsConnectionAvailable())
                    {
                        await ReloadUserData();
                    }
                
                    // Checked again after the reload, so the login is finished only while the
                    // manager still reports an authenticated user.
                    if (KiltaAuthenticationManager.UserIsAuthenticated)
                    {
                        await PostLoginProcedures();
                    }
                }
            }
            IsBusy = false;
        }

        /// <summary>
        /// Overridable reload step; the base version delegates to the authentication manager.
        /// </summary>
        protected virtual async Task ReloadUserData()
        {
            await KiltaAuthenticationManager.ReloadUserData();
        }

        /// <summary>
        /// User data is reloaded and awaited before LoginHelper is created and run with the
        /// settings and the same manager.
        /// </summary>
        protected async Task PostLoginProcedures()
        {
            await ReloadUserData();
            LoginHelper loginHelper = new LoginHelper(Asetukset, KiltaAuthenticationManager);
            await loginHelper.DoLogin();
        }
        protected virtual async Task OnLogin()
        {
        }

        private async Task LoadAppResources()
        {
            AppResourcesUnifiedRepository appResourcesUnifiedRepository = new AppResourcesUnifiedRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken);
            var appResources = await appResourcesUnifiedRepository.GetResources();
            if (appResources.StatusOk)
            {
                DataManager.Instance.AppResources = appResources.Result.ToDictionary(x => x.Key, y => y.Value);
            }
        }


        /// <summary>
        /// Any Type other than NoNotification counts as a notice. The page that PageManager builds
        /// for that data is pushed modally over the current main page, and true tells the caller to
        /// stop.
        /// </summary>
        private async Task<bool> CheckServerNotifications()
        {
            var requestResult = await HasServerNotification();
            if (requestResult.Type != ServerNotificationData.NotificationType.NoNotification)
            {
                await Application.Current.MainPage.Navigation.PushModalAsync(Asetukset.PageManager.GetApplicationBlockedPage(requestResult));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Kirjautumisen linkin teksti. Näytetään, jos kirjautumisen linkki on asetettu.
        /// </summary>
        public string KirjautumisenLinkinTeksti
        {
            get
            {
                // Falls back to the link itself when no text is set; only null triggers the
                // fallback, so an empty text stays empty.
                return Asetukset.KirjautumisenLinkinTeksti ?? Asetukset.KirjautumisenLinkki;
            }
        }

        /// <summary>
        /// Näytetäänkö kirjautumisen linkki?
        /// </summary>
        public bool NaytaKirjautumisenLinkki
        {
            get
            {
                // A null, empty or whitespace-only link hides it.
                return !string.IsNullOrWhiteSpace(Asetukset.KirjautumisenLinkki);
            }
        }

        // Näytetäänkö kirjautumisen infoteksti?
        public bool NaytaKirjautumisenInfoteksti
        {
            get
            {
                // Same blank test, applied to the info text.
                return !string.IsNullOrWhiteSpace(Asetukset.KirjautumisenInfoTeksti);
            }
        }

        /// <summary>
        /// Kirjautumisen linkin teksti 2. Näytetään, jos kirjautumisen linkki 2 on asetettu.
        /// </summary>
        public string KirjautumisenLinkinTeksti2
        {
            get
            {
                // Same null fallback as the first link text.
                return Asetukset.KirjautumisenLinkinTeksti2 ?? Asetukset.KirjautumisenLinkki2;
            }
        }

        /// <summary>
        /// Näytetäänkö kirjautumisen linkki 2?
        /// </summary>
        public bool NaytaKirjautumisenLinkki2
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Asetukset.KirjautumisenLinkki2);
            }
        }

        // Näytetäänkö kirjautumisen infoteksti 2?
        public bool NaytaKirjautumisenInfoteksti2
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Asetukset.KirjautumisenInfoTeksti2);
            }
        }

        /// <summary>
        /// Alustaa ja asettaa global Google Analytics // Appcenter, koodin voi poistaa jos kyseisiä palveluita ei enää käytetä
        /// </summary>
        public async void AlustaGoogleAnalytics()
        {
            // Nothing happens unless analytics is enabled in settings. The consent dialog appears
            // only while ConsentAsked is false; the answer is stored in Consent and ConsentAsked
            // is set, so later calls skip the dialog. Initialize runs only when Consent is true.
            if (AsetuksetBase.HaeAsetukset().OnkoGoogleAnalyticsKaytossa)
            {
                bool consent = AppComponents.Analytics.Analytics.Instance.Consent;
                if (!AppComponents.Analytics.Analytics.Instance.ConsentAsked)
                {
                    consent = await Application.Current.MainPage.DisplayAlert(LanguageManager.Labels.Huomio,
                        LanguageManager.Messages.AnnatkoLuvanSeuraamiselle, LanguageManager.Labels.Kyllä, LanguageManager.Labels.En);
                    AppComponents.Analytics.Analytics.Instance.Consent = consent;
                    AppComponents.Analytics.Analytics.Instance.ConsentAsked = true;
                }

                if (AppComponents.Analytics.Analytics.Instance.Consent)
                {
                    AppComponents.Analytics.Analytics.Instance.Initialize();
                }
            }
        }

        /// <summary>
        /// Returns false only when settings require a phone lock and the platform's ILockCodeStatus
        /// service reports none set. With showDialog the alert is started but not awaited, so the
        /// result returns at once. Every other case returns true.
        /// </summary>
        private bool IsPassCode(bool showDialog = false)
        {
            if (AsetuksetBase.HaeAsetukset().VaaditaankoPuhelimenLukitus)
            {
                if (!DependencyService.Get<ILockCodeStatus>().IsLockCodeSet())
                {
                    if (showDialog)
                    {
                        Application.Current.MainPage.DisplayAlert(LanguageManager.Labels.Huomio,
                            LanguageManager.Messages.LukituskoodiVaaditaan, LanguageManager.Labels.Ok);
                    }
                    return false;
                }
            }
            return true;
        }
    }
}
