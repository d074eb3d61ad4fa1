using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.Language;
using KiltaMobiili.Views;
using Xamarin.Forms;
using KiltaMobiili.AppComponents.Analytics;
using System.Linq;

namespace KiltaMobiili.BasePages
{
    /// <summary>
    /// Content page, joka perii yleisiä käyttäjän tunnistukseen ja verkkoyhteyden testaukseen liittyviä metodeja
    /// </summary>
    public class BaseContentPage : ContentPage, INavigationActionbarBackButton
    {
        private NetworkHelper _networkHelper;
        private KiltaAuthenticationManager _authenticatinManager;
        bool backButtonPressed;
        /// <summary>
        /// Default konstruktori. Control perii Detail sivun
        /// </summary>
        public BaseContentPage() : this(null)
        {
        }

        public BaseContentPage(string pageName = null)
        {
            // Page views are reported under the runtime subclass name unless a page name is given.
            Analytics.Instance.SendView(pageName ?? GetType().Name);

            this.BackgroundColor = this.Asetukset.Tyyli.Taustavari;

            this.BackButtonText = LanguageManager.Labels.BackButton;
        }

        public AsetuksetBase Asetukset
        {
            // HaeAsetukset is called on every access; BaseTabbedPage instead keeps the result in a
            // field.
            get { return AsetuksetBase.HaeAsetukset(); }
        }

        /// <summary>
        /// Sivun oma backbutton handler (Android)
        /// </summary>
        /// <returns></returns>
        protected override bool OnBackButtonPressed()
        {
            // Only the first back press is passed to the base handler. Every later press returns
            // true, which marks it as handled, so it is ignored.
            if (!backButtonPressed)
            {
                backButtonPressed = true;
                return base.OnBackButtonPressed();
            }

            return true;
        }

        /// <summary>
        /// Asetetaan käyttäjän tunnistuksen manageri
        /// </summary>
        /// <param name="manager"></param>
        public void SetAuthenticationManager(KiltaAuthenticationManager manager)
        {
            this._authenticatinManager = manager;
        }

        /// <summary>
        /// Kiltasivuston apikeytys ja authentikointi managerin haku
        /// </summary>
        public KiltaAuthenticationManager KiltaAuthenticationManager => this._authenticatinManager ?? KiltaAuthenticationManager.GetInstance(this.Asetukset.WebApiUrl);


        /// <summary>
        /// NetworkHelper verkkoyhteyden ja sen muutosten testaamiseksi
        /// </summary>
        public NetworkHelper NetworkHelper
        {
            get { return _networkHelper ?? (_networkHelper = new NetworkHelper()); }
        }

        /// <summary>
        /// Tarkastetaan onko sivu luotu
        /// </summary>
        protected bool ContentCreated { get; set; }

        /// <summary>
        /// Navigoitu taakse ActionBarista
        /// </summary>
        public string BackButtonText { get; set; }

        /// <summary>
        /// Sivun tullessa näkyviin
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Aktivoi latauskuvake
        /// </summary>
        /// <param name="running"></param>
        protected virtual void SetActivityIndicatorState(bool running)
        {
            // Both elements are looked up by x:Name, and either may be missing; a page without
            // them gets no visible effect.
            Grid activityOverlay = this.FindByName<Grid>("activityOverlay");
            ActivityIndicator activityIndicator = this.FindByName<ActivityIndicator>("activityIndicator");

            if (activityIndicator != null)
            {
                // Unlike the tabbed page, the indicator is also centred vertically here.
                activityIndicator.VerticalOptions = LayoutOptions.Center;
                activityIndicator.IsRunning = running;
                activityIndicator.IsVisible = running;
            }

            if (activityOverlay != null)
            {
                activityOverlay.IsVisible = running;
            }
        }
        

        /// <summary>
        /// Käyttäjällä ei ole oikeuksia sivulle, siirrytään takaisin login sivulle
        /// </summary>
        protected virtual async void DenyAccess()
        {
            // The pop runs only when the navigation stack holds pages.
            if (this.Navigation.NavigationStack.Any())
            {
                await Navigation.PopToRootAsync();
            }
        }

        /// <summary>
        /// Tarkastetaan onko käyttäjä hakukelpoinen
        /// </summary>
        /// <returns></returns>
        protected virtual bool CheckAuthentication()
        {
            return KiltaAuthenticationManager.UserIsAuthenticated;
        }
    }
}
