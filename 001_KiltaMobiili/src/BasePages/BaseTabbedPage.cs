using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.Language;
using KiltaMobiili.Views;
using Xamarin.Forms;

namespace KiltaMobiili.BasePages
{
    /// <summary>
    /// Perii yleisiä metodeja tabbed pagen lataukselle
    /// </summary>
    public class BaseTabbedPage : TabbedPage, INavigationActionbarBackButton
    {
        AsetuksetBase _asetukset = null;
        NetworkHelper _networkHelper;
        bool backButtonPressed;

        /// <summary>
        /// Base tabbed page
        /// </summary>
        public BaseTabbedPage()
        {
            // Uses the tab background colour from the settings, not the page background colour
            // used by BaseContentPage.
            this.BackgroundColor = this.Asetukset.Tyyli.TabTaustavari;
            this.BackButtonText = LanguageManager.Labels.BackButton;
        }

        protected override bool OnBackButtonPressed()
        {
            // Only the first back press is passed on; later presses return true and are ignored.
            if (!backButtonPressed)
            {
                backButtonPressed = true;
                return base.OnBackButtonPressed();
            }

            return true;
        }

        /// <summary>
        /// Sovellus asetukset
        /// </summary>
        public AsetuksetBase Asetukset
        {
            get
            {
                // The settings are fetched once per page and then reused.
                return this._asetukset ?? (this._asetukset = AsetuksetBase.HaeAsetukset());
            }
        }
        
        /// <summary>
        /// KiltaSivuston apikeytys ja authentikointi managerin haku
        /// </summary>
        public KiltaAuthenticationManager KiltaAuthenticationManager => KiltaAuthenticationManager.GetInstance(this.Asetukset.WebApiUrl);
        

        /// <summary>
        /// NetworkHelper verkkoyhteyden ja sen muutosten testaamiselle
        /// </summary>
        public NetworkHelper NetworkHelper
        {
            get { return _networkHelper ?? (_networkHelper = new NetworkHelper()); }
        }

        /// <summary>
        /// Tarkastetaan onko sivun latauslogiikka kutsuttu
        /// </summary>
        protected bool ContentCreated { get; set; }

        /// <summary>
        /// Navigoi takaisin action barista
        /// </summary>
        public string BackButtonText { get; set; }

        /// <summary>
        /// Sivun tullessa näkyviin tarkastetaan käyttäjän tunnistus
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Authentication is checked on every appearance, including return from a child page,
            // and a failed check pops to the root.
            if (!CheckAuthentication())
            {
                await DenyAccess();
            }
        }

        /// <summary>
        /// Aktivoi latauskuvake
        /// </summary>
        /// <param name="running"></param>
        protected virtual void SetActivityIndicatorState(bool running)
        {
            // Both elements are found by x:Name, and a missing one is skipped.
            Grid activityOverlay = this.FindByName<Grid>("activityOverlay");
            ActivityIndicator activityIndicator = this.FindByName<ActivityIndicator>("activityIndicator");

            if (activityIndicator != null)
            {
                activityIndicator.IsRunning = running;
                activityIndicator.IsVisible = running;
            }

            if (activityOverlay != null)
            {
                activityOverlay.IsVisible = running;
            }
        }

        /// <summary>
        /// Käyttäjä tunnistus ei onnistunut, siirrytään LoginPageen
        /// </summary>
        protected virtual async Task DenyAccess()
        {
            // Any failure to pop is swallowed, so an exception cannot escape the async void
            // OnAppearing.
            try
            {
                await this.Navigation.PopToRootAsync();
            }
            catch
            {
                // Intentionally left blank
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
