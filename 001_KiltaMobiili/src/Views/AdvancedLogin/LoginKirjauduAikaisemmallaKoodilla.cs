/*
 * Builds a login page for a member who already has a code. A numeric member-number entry and a
 * plain code entry are bound to LoginKirjautuminenViewModel, and the view model's Salasana
 * property carries the code. The button runs the view model's LoginCommand. The public
 * one-argument constructor chains into the two-argument one with nulls, which fall back to the
 * page's own authentication manager and network helper, and then pre-fills the member number.
 * Error text, error visibility, button state and the busy indicator all follow bindings, so the
 * page holds no login logic of its own.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views.AdvancedLogin
{
    /// <summary>
    /// Kirjautuminen aiemmin saadulla koodilla: jäsennumero ja koodi, joka kulkee kirjautumisen
    /// salasanana.
    /// </summary>
    public class LoginKirjauduAikaisemmallaKoodilla : BaseContentPage
    {
        private readonly LoginKirjautuminenViewModel viewModel;

        private readonly Entry txtJasennumero;
        private readonly Entry txtKoodi;
        private readonly Button btnKirjaudu;

        /// <param name="kirjautumistiedot">Käyttäjän jo syöttämät tiedot; jäsennumero täytetään niistä.</param>
        public LoginKirjauduAikaisemmallaKoodilla(Kirjautumistiedot kirjautumistiedot) : this(null, null)
        {
            // Runs after the chained constructor has created the view model. A null
            // kirjautumistiedot leaves Jasennumero null, so the field starts empty.
            viewModel.Jasennumero = kirjautumistiedot?.JasenId;
        }

        public LoginKirjauduAikaisemmallaKoodilla(KiltaAuthenticationManager authManager, NetworkHelper networkHelper)
        {
            Title = LanguageManager.Labels.KirjauduAikaisemmallaKoodilla;

            // Null arguments fall back to the base page's KiltaAuthenticationManager and
            // NetworkHelper. The button is enabled from the start, unlike the password page, which
            // enables it only after its startup tasks.
            viewModel = new LoginKirjautuminenViewModel(authManager ?? KiltaAuthenticationManager, networkHelper ?? NetworkHelper) { IsButtonEnabled = true };
            BindingContext = viewModel;

            var lblOhje = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Messages.JasennumeroSekaKoodi };

            txtJasennumero = new Entry { Placeholder = LanguageManager.Labels.Jasennumero, Keyboard = Keyboard.Numeric };
            txtJasennumero.SetBinding(Entry.TextProperty, nameof(LoginKirjautuminenViewModel.Jasennumero));

            txtKoodi = new Entry { Placeholder = LanguageManager.Labels.Koodi };
            // The code goes into Salasana, so the login treats it as the password. IsPassword is
            // not set, so the code stays readable while typed.
            txtKoodi.SetBinding(Entry.TextProperty, nameof(LoginKirjautuminenViewModel.Salasana));

            var lblVirhe = new Label { TextColor = Color.Red, HorizontalTextAlignment = TextAlignment.Center };
            lblVirhe.SetBinding(Label.TextProperty, nameof(LoginKirjautuminenViewModel.Virhe));
            lblVirhe.SetBinding(IsVisibleProperty, nameof(LoginKirjautuminenViewModel.IsVirheVisible));

            btnKirjaudu = new Button { Text = LanguageManager.Labels.Kirjaudu, Style = (Style)Application.Current.Resources["OrderButton"] };
            btnKirjaudu.SetBinding(Button.CommandProperty, nameof(LoginKirjautuminenViewModel.LoginCommand));
            btnKirjaudu.SetBinding(IsEnabledProperty, nameof(LoginKirjautuminenViewModel.IsButtonEnabled));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            // nameof(IsBusy) only supplies the string "IsBusy". The path is resolved against the
            // binding context, so the spinner follows the view model's IsBusy, not the page's own
            // property.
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
                            Children = { lblOhje, txtJasennumero, txtKoodi, lblVirhe, btnKirjaudu }
                        }
                    },
                    activityIndicator
                }
            };
        }
    }
}
