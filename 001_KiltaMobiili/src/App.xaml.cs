/*
 * Builds the Xamarin.Forms application: the constructor loads settings for a configuration
 * identifier, picks the UI language and thread culture, and loads styles and language resources.
 * It then fills the network header constants and can open the login page. The order matters
 * because later steps read values that earlier ones set. The lifecycle handlers store the sleep
 * time, and on resume they either return to the root page when the session has run out or open
 * messages after a push-notification launch.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.Language;
using KiltaMobiili.Settings;
using KiltaMobiili.Views;
using KiltaMobiili.WebApi;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili
{
    public partial class App : Xamarin.Forms.Application
    {
        public static int ScreenWidth;
        public static int ScreenHeight;

        private readonly AsetuksetBase _asetukset;
        public static string AppVersion { get; set; }
        public static bool LaunchedFromPushNotification { get; set; }

        public static int ExitTime { get; set; }


        public App(string version, string konfiguraatioTunniste = "Testi", bool navigateToMainPage = true)
        {
            // The static identifier is assigned before HaeAsetukset runs, and every later step
            // reads its settings from _asetukset.
            AsetuksetBase.Konfiguraatiotunniste = konfiguraatioTunniste;
            _asetukset = AsetuksetBase.HaeAsetukset();

            // The language must be chosen here because SetLocale and
            // SetNetworkRequestHeaderConstants both read SelectedLanguage.
            LanguageManager.SelectedLanguage = GetCurrentLanguage();
            SetLocale();

            // The delegate ignores both arguments, so this listener does nothing with the log
            // messages it receives.
            Log.Listeners.Add(new DelegateLogListener((arg1, arg2) => { }));

            Current.Resources = new ResourceDictionary();
            InitializeComponent();
            // This must stay before SetNetworkRequestHeaderConstants, which copies AppVersion into
            // the header constants.
            AppVersion = version;
            Styles.AddStyleResources(Current.Resources, _asetukset.Tyyli);
            LanguageManager.LoadResources();
            SetNetworkRequestHeaderConstants();

            if (_asetukset.OAuthLoginInUse)
            {
                OAuthManager.Instance(_asetukset.WebApiUrl, null);
            }

            if (navigateToMainPage)
            {
                NavigateToMainPage();
            }
        }

        private void SetNetworkRequestHeaderConstants()
        {
            NetworkRequestHeaderConstants.language = LanguageManager.SelectedLanguage.Value;
            NetworkRequestHeaderConstants.platform = Device.RuntimePlatform;
            NetworkRequestHeaderConstants.version = AppVersion;
        }

        public void NavigateToMainPage()
        {
            PageManager PM = _asetukset.PageManager;
            Page mainPage = PM.GetLoginPage();
            // Advanced login replaces the default page. Either page is wrapped in a NavigationPage
            // so that OnSleep and OnResume have a navigation stack to pop.
            if (_asetukset.IsAdvancedLogin)
            {
                mainPage = PM.GetAdvancedLoginPage();
            }
            MainPage = new NavigationPage(mainPage);
        }

        /// <summary>
        /// Tries the saved language, then the phone language, then the first supported one. For
        /// example, if "fi" is saved and supported, "fi" wins, and the phone is not asked. The last
        /// step requires TuetutKielet to have at least one entry.
        /// </summary>
        protected virtual Kieli GetCurrentLanguage()
        {
            // A saved code that is not in TuetutKielet falls through to the phone language.
            Kieli tallennettuKieli = HaeKieliTuettujenJoukosta(PersistentSettings.SelectedLanguage);
            if (tallennettuKieli.Value != Kieli.Undefined.Value)
            {
                return tallennettuKieli;
            }

            string puhelimenkieliCode = DependencyService.Get<ILocale>().GetCurrentLanguageCode();
            Kieli puhelimenkieli = HaeKieliTuettujenJoukosta(puhelimenkieliCode);
            if (puhelimenkieli.Value != Kieli.Undefined.Value)
            {
                return puhelimenkieli;
            }

            return _asetukset.TuetutKielet[0];
        }

        /// <summary>
        /// A linear scan with exact, case-sensitive matching that returns the first match.
        /// Kieli.Undefined marks "not found", including a null code.
        /// </summary>
        private Kieli HaeKieliTuettujenJoukosta(string kielikoodi)
        {
            foreach (Kieli kieli in _asetukset.TuetutKielet)
            {
                if (kieli.Value == kielikoodi)
                {
                    return kieli;
                }
            }

            return Kieli.Undefined;
        }

        /// <summary>
        /// Builds a culture name from the language code and the device region, such as "sv" and
        /// "FI" giving "sv-FI". If CultureInfo rejects that name, it retries with the language's
        /// DefaultRegion.
        /// </summary>
        protected virtual void SetLocale()
        {
            string alue = DependencyService.Get<ILocale>().GetCurrentRegion();
            Kieli kieli = LanguageManager.SelectedLanguage;
            try
            {
                string localeName = kieli.Value + "-" + alue;
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(localeName);
                CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(localeName);
            }
            catch (Exception)
            {
                string localeName = kieli.Value + "-" + kieli.DefaultRegion;
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(localeName);
                CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(localeName);
            }
        }

        protected override void OnStart()
        {
            // Both platform identifiers go into one App Center string, keyed "ios" and "android",
            // and Analytics and Crashes are started together.
            AppCenter.Start(
            $"ios={_asetukset.AppCenterIosId};android={_asetukset.AppCenterAndroidId}",
                                 typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Crashes));


            // Analytics is initialized only when the settings enable it and the user has given
            // consent.
            if (_asetukset.OnkoGoogleAnalyticsKaytossa && KiltaMobiili.AppComponents.Analytics.Analytics.Instance.Consent)
            {
                KiltaMobiili.AppComponents.Analytics.Analytics.Instance.Initialize();
            }
        }

        private async void PopModalAsync()
        {
            await MainPage.Navigation.PopModalAsync();
        }

        private async void PopToRootAsync()
        {
            await MainPage.Navigation.PopToRootAsync();
        }

        protected override void OnSleep()
        {
            // TickCount counts milliseconds and is stored as an int so that OnResume can subtract
            // it.
            ExitTime = Environment.TickCount;

            // Only the top modal is popped, and only when more than one modal page is stacked.
            if (MainPage.Navigation.ModalStack.Count > 1)
            {
                PopModalAsync();
            }
        }

        protected override void OnResume()
        {
            int millisecAfterOnSleep = Environment.TickCount;
            // The subtraction is done in int, so a wrap of TickCount between sleep and resume
            // still gives the right gap. Sleeping at 10000 and resuming at 70000 gives 60000 ms,
            // which converts to one minute in ticks.
            long milliSecElapsedAfterOnSleep = millisecAfterOnSleep - ExitTime;
            TimeSpan diff = new TimeSpan(milliSecElapsedAfterOnSleep * TimeSpan.TicksPerMillisecond);
            // The session timeout applies only without OAuth. The push branch runs only when the
            // session has not expired, and it clears the flag first so messages open once.
            if (_asetukset.OAuthLoginInUse == false && diff > _asetukset.SessionLength)
            {
                PopToRootAsync();
            }
            else if (LaunchedFromPushNotification == true)
            {
                LaunchedFromPushNotification = false;
                KiltaAppContext.Current.Asetukset.PageManager.GoToMessages();
            }
        }
    }
}
