/*
 * Builds the member-number and password login page. Each time the page appears, it runs the view
 * model's analytics setup and its authentication and notification tasks before enabling the login
 * button. The entries are bound to LoginKirjautuminenViewModel's Jasennumero and Salasana, and the
 * button is bound to LoginCommand. The second info text and web link show or hide according to
 * view-model flags. The navigation bar is hidden, so the page shows no back button of its own.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views.AdvancedLogin
{
    /// <summary>
    /// Kirjautuminen jäsennumerolla ja salasanalla (PageManagerin oletus, kun IsAdvancedLogin on
    /// käytössä). Sivun tullessa näkyviin ajetaan samat käynnistyksen tehtävät kuin Login-sivulla.
    /// </summary>
    public class LoginKirjautuminen : BaseContentPage
    {
        private readonly LoginKirjautuminenViewModel viewModel;

        private readonly Entry txtJasennumero;
        private readonly Entry txtSalasana;
        private readonly Button btnKirjaudu;

        public LoginKirjautuminen() : base("Kirjautuminen")
        {
            Title = LanguageManager.Labels.Kirjaudu;
            NavigationPage.SetHasNavigationBar(this, false);

            // Uses the base page's authentication manager and network helper directly.
            // IsButtonEnabled is not set here; it is set in OnAppearing.
            viewModel = new LoginKirjautuminenViewModel(KiltaAuthenticationManager, NetworkHelper);
            BindingContext = viewModel;

            var lblOtsikko = new Label { Style = (Style)Application.Current.Resources["PageHeader"], HorizontalTextAlignment = TextAlignment.Center, Text = Asetukset.Sovellusnimi };
            var lblOhje = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Labels.KirjautumisLomakkeenOhje };

            txtJasennumero = new Entry { Placeholder = LanguageManager.Labels.Jasennumero, Keyboard = Keyboard.Numeric };
            txtJasennumero.SetBinding(Entry.TextProperty, nameof(LoginKirjautuminenViewModel.Jasennumero));

            txtSalasana = new Entry { Placeholder = LanguageManager.Labels.Salasana, IsPassword = true };
            txtSalasana.SetBinding(Entry.TextProperty, nameof(LoginKirjautuminenViewModel.Salasana));

            var lblVirhe = new Label { TextColor = Color.Red, HorizontalTextAlignment = TextAlignment.Center };
            lblVirhe.SetBinding(Label.TextProperty, nameof(LoginKirjautuminenViewModel.Virhe));
            lblVirhe.SetBinding(IsVisibleProperty, nameof(LoginKirjautuminenViewModel.IsVirheVisible));

            btnKirjaudu = new Button { Text = LanguageManager.Labels.Kirjaudu, Style = (Style)Application.Current.Resources["OrderButton"] };
            btnKirjaudu.SetBinding(Button.CommandProperty, nameof(LoginKirjautuminenViewModel.LoginCommand));
            // The button's enabled state comes from the view model. OnAppearing sets it true only
            // after the awaited startup tasks have finished.
            btnKirjaudu.SetBinding(IsEnabledProperty, nameof(LoginKirjautuminenViewModel.IsButtonEnabled));

            var lblInfo = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = Asetukset.KirjautumisenInfoTeksti2 };
            lblInfo.SetBinding(IsVisibleProperty, nameof(LoginKirjautuminenViewModel.NaytaKirjautumisenInfoteksti2));

            // NavigateUrl comes straight from settings, while the link text and its visibility
            // come from the view model.
            var lLinkki = new CustomControls.WebLink { HorizontalTextAlignment = TextAlignment.Center, Style = Styles.LoginLinkStyle, NavigateUrl = Asetukset.KirjautumisenLinkki2 };
            lLinkki.SetBinding(Label.TextProperty, nameof(LoginKirjautuminenViewModel.KirjautumisenLinkinTeksti2));
            lLinkki.SetBinding(IsVisibleProperty, nameof(LoginKirjautuminenViewModel.NaytaKirjautumisenLinkki2));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView
                    {
                        Content = new StackLayout
                        {
                            Padding = new Thickness(20, 30, 20, 10),
                            Spacing = 10,
                            Children = { lblOtsikko, lblOhje, txtJasennumero, txtSalasana, lblVirhe, btnKirjaudu, lblInfo, lLinkki }
                        }
                    },
                    activityIndicator
                }
            };
        }

        /// <summary>
        /// async void, so Xamarin.Forms does not wait for it: the page is shown while the tasks
        /// run. These steps repeat on every appearance, not just the first.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            viewModel.AlustaGoogleAnalytics();
            await viewModel.HandleAuthenticationAndNotificationTasks();
            // Reached only after the awaited tasks complete. If they throw, this line is skipped.
            viewModel.IsButtonEnabled = true;
        }
    }
}
