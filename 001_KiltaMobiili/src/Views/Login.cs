/*
 * Login form built in code and bound to a LoginViewModel that holds the typed values, error text,
 * visibility flags and the login command. Every binding here without an explicit source resolves
 * against that view model. On each appearance, analytics setup runs first, then the startup tasks
 * are awaited, and only then is the login button enabled.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Kirjautuminen käyttäjätunnuksella ja salasanalla (PageManagerin oletuskirjautumissivu).
    /// Sivun tullessa näkyviin kysytään analytiikan lupa (kun asetus sen ottaa käyttöön) ja ajetaan
    /// käynnistyksen tehtävät: puhelimen lukitus, palvelimen tiedotteet ja tallennettu kirjautuminen.
    /// </summary>
    public class Login : BaseContentPage
    {
        /// <summary>
        /// Created with the page's KiltaAuthenticationManager and NetworkHelper and set as
        /// BindingContext before any binding below is made.
        /// </summary>
        private readonly LoginViewModel viewModel;

        private readonly Entry txtUsername;
        private readonly Entry txtPassword;
        private readonly Button btnKirjaudu;

        /// <param name="naytaNavigointipalkki">Näytetäänkö sivulla navigointipalkki.</param>
        public Login(bool naytaNavigointipalkki)
        {
            Title = LanguageManager.Labels.Kirjaudu;
            NavigationPage.SetHasNavigationBar(this, naytaNavigointipalkki);

            viewModel = new LoginViewModel(KiltaAuthenticationManager, NetworkHelper);
            BindingContext = viewModel;

            var lblOtsikko = new Label { Style = (Style)Application.Current.Resources["PageHeader"], HorizontalTextAlignment = TextAlignment.Center, Text = Asetukset.Sovellusnimi };
            var lblOhje = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Labels.KirjautumisLomakkeenOhje };

            txtUsername = new Entry { Placeholder = LanguageManager.Labels.Kayttajatunnus };
            // Entry.Text binds two-way by default, so typing writes Username into the view model,
            // where LoginCommand can read it; the password entry works the same way.
            txtUsername.SetBinding(Entry.TextProperty, nameof(LoginViewModel.Username));

            txtPassword = new Entry { Placeholder = LanguageManager.Labels.Salasana, IsPassword = true };
            txtPassword.SetBinding(Entry.TextProperty, nameof(LoginViewModel.Password));

            var lblVirhe = new Label { TextColor = Color.Red, HorizontalTextAlignment = TextAlignment.Center };
            lblVirhe.SetBinding(Label.TextProperty, nameof(LoginViewModel.Virhe));
            lblVirhe.SetBinding(IsVisibleProperty, nameof(LoginViewModel.IsVirheVisible));

            btnKirjaudu = new Button { Text = LanguageManager.Labels.Kirjaudu, Style = (Style)Application.Current.Resources["OrderButton"] };
            // Both Command and IsEnabled are bound, so the button stays inactive until
            // IsButtonEnabled becomes true.
            btnKirjaudu.SetBinding(Button.CommandProperty, nameof(LoginViewModel.LoginCommand));
            btnKirjaudu.SetBinding(IsEnabledProperty, nameof(LoginViewModel.IsButtonEnabled));

            var lblInfo = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = Asetukset.KirjautumisenInfoTeksti };
            lblInfo.SetBinding(IsVisibleProperty, nameof(LoginViewModel.NaytaKirjautumisenInfoteksti));

            // The link's URL is fixed from Asetukset; only its text and visibility come from the
            // view model.
            var lLinkki = new CustomControls.WebLink { HorizontalTextAlignment = TextAlignment.Center, Style = Styles.LoginLinkStyle, NavigateUrl = Asetukset.KirjautumisenLinkki };
            lLinkki.SetBinding(Label.TextProperty, nameof(LoginViewModel.KirjautumisenLinkinTeksti));
            lLinkki.SetBinding(IsVisibleProperty, nameof(LoginViewModel.NaytaKirjautumisenLinkki));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            // nameof(IsBusy) is resolved against the BindingContext, which is the view model, not
            // against the page's own IsBusy.
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            // With no rows or columns defined, the ScrollView and the indicator share one cell,
            // and the indicator is drawn over the form.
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
                            Children = { lblOtsikko, lblOhje, txtUsername, txtPassword, lblVirhe, btnKirjaudu, lblInfo, lLinkki }
                        }
                    },
                    activityIndicator
                }
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            viewModel.AlustaGoogleAnalytics();
            await viewModel.HandleAuthenticationAndNotificationTasks();
            // Set only after HandleAuthenticationAndNotificationTasks has completed, so a login
            // cannot start while the startup tasks are still running.
            viewModel.IsButtonEnabled = true;
        }
    }
}
