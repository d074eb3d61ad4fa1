/*
 * Builds the page where a member types the login code sent to them by text message or email. Both
 * public constructors only create a LoginSyotaKoodiViewModel and hand it to the private
 * constructor that builds the layout. One builds it from stored kirjautumistiedot. The other
 * builds it from member number, email, phone number, the Web API URL of the current settings and
 * an authentication manager. The page has a block for each delivery channel, a separator, a
 * numeric code entry, an error label, the login button and a link back to registration. All
 * behaviour sits in the view model's commands and visibility flags.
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
    /// Tekstiviestinä tai sähköpostina saadun kirjautumiskoodin syöttö. Sivu kertoo, mihin numeroon
    /// tai osoitteeseen koodi lähetettiin.
    /// </summary>
    public class LoginSyotakoodi : BaseContentPage
    {
        private readonly LoginSyotaKoodiViewModel viewModel;

        private readonly Entry txtKoodi;
        private readonly Button btnKirjaudu;

        public LoginSyotakoodi(Kirjautumistiedot kirjautumistiedot) : this(new LoginSyotaKoodiViewModel(kirjautumistiedot))
        {
        }

        /// <summary>
        /// WebApiUrl is read from the settings object that AsetuksetBase.HaeAsetukset returns when
        /// the page is constructed. The global:: qualification keeps the namespace apart from the
        /// page's own Asetukset member.
        /// </summary>
        public LoginSyotakoodi(string jasennumero, string email, string puhelinnumero, KiltaAuthenticationManager authManager)
            : this(new LoginSyotaKoodiViewModel(jasennumero, email, puhelinnumero, global::KiltaMobiili.Asetukset.AsetuksetBase.HaeAsetukset().WebApiUrl, authManager))
        {
        }

        /// <summary>
        /// Private, so every page gets its view model through one of the public constructors; the
        /// layout is the same for both.
        /// </summary>
        private LoginSyotakoodi(LoginSyotaKoodiViewModel viewModel)
        {
            Title = LanguageManager.Labels.SyotaKirjautumiskoodi;

            this.viewModel = viewModel;
            BindingContext = viewModel;

            var lblOhjeTekstiviesti = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Labels.SyotaTekstiviestinaSaamasiKoodi };
            // The instruction and "sent to number" labels follow TekstiviestivalitysOtsikko, while
            // the number itself follows Tekstiviestivalitys. This lets the heading and the value
            // show or hide independently. The email block repeats this pattern with
            // EmailvalitysOtsikko and Emailvalitys.
            lblOhjeTekstiviesti.SetBinding(IsVisibleProperty, nameof(LoginSyotaKoodiViewModel.TekstiviestivalitysOtsikko));
            var lblNumeroon = new Label { Text = LanguageManager.Labels.ViestiLahetettiinNumeroon };
            lblNumeroon.SetBinding(IsVisibleProperty, nameof(LoginSyotaKoodiViewModel.TekstiviestivalitysOtsikko));
            var lblPuhelinnumero = new Label { Style = Styles.BoldBasicTextStyle };
            lblPuhelinnumero.SetBinding(Label.TextProperty, nameof(LoginSyotaKoodiViewModel.Puhelinnumero));
            lblPuhelinnumero.SetBinding(IsVisibleProperty, nameof(LoginSyotaKoodiViewModel.Tekstiviestivalitys));

            var vali = new BoxView { HeightRequest = 1, Color = Color.Gray };
            // The one-unit grey line between the two channel blocks shows only while ValiOtsikko
            // is true.
            vali.SetBinding(IsVisibleProperty, nameof(LoginSyotaKoodiViewModel.ValiOtsikko));

            var lblOhjeEmail = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Labels.SyotaEmailinaSaamasiKoodi };
            lblOhjeEmail.SetBinding(IsVisibleProperty, nameof(LoginSyotaKoodiViewModel.EmailvalitysOtsikko));
            var lblEmailiin = new Label { Text = LanguageManager.Labels.ViestiLahetettiinEmailiin };
            lblEmailiin.SetBinding(IsVisibleProperty, nameof(LoginSyotaKoodiViewModel.EmailvalitysOtsikko));
            var lblEmail = new Label { Style = Styles.BoldBasicTextStyle };
            lblEmail.SetBinding(Label.TextProperty, nameof(LoginSyotaKoodiViewModel.Email));
            lblEmail.SetBinding(IsVisibleProperty, nameof(LoginSyotaKoodiViewModel.Emailvalitys));

            txtKoodi = new Entry { Placeholder = LanguageManager.Labels.Koodi, Keyboard = Keyboard.Numeric };
            // Numeric keyboard for entry, but the code is kept as text in the view model's Koodi.
            txtKoodi.SetBinding(Entry.TextProperty, nameof(LoginSyotaKoodiViewModel.Koodi));

            var lblVirhe = new Label { TextColor = Color.Red, HorizontalTextAlignment = TextAlignment.Center };
            lblVirhe.SetBinding(Label.TextProperty, nameof(LoginSyotaKoodiViewModel.Virheviesti));
            // Shown only while Failed is true; the message text comes from Virheviesti.
            lblVirhe.SetBinding(IsVisibleProperty, nameof(LoginSyotaKoodiViewModel.Failed));

            btnKirjaudu = new Button { Text = LanguageManager.Labels.Kirjaudu, Style = (Style)Application.Current.Resources["OrderButton"] };
            // There is no IsEnabled binding here, so repeat taps are limited only by the command's
            // own CanExecute, which the button respects.
            btnKirjaudu.SetBinding(Button.CommandProperty, nameof(LoginSyotaKoodiViewModel.LoginCommand));

            var lPaluu = new CustomControls.ActionLink { HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Labels.PalaaRekisterointiin };
            lPaluu.SetBinding(CustomControls.ActionLink.CommandProperty, nameof(LoginSyotaKoodiViewModel.MuokkaaRekisteroitymistaCommand));
            // Runs MuokkaaRekisteroitymistaCommand and is shown only while NaytaPaluulinkki is
            // true.
            lPaluu.SetBinding(IsVisibleProperty, nameof(LoginSyotaKoodiViewModel.NaytaPaluulinkki));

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
                            Children = { lblOhjeTekstiviesti, lblNumeroon, lblPuhelinnumero, vali, lblOhjeEmail, lblEmailiin, lblEmail, txtKoodi, lblVirhe, btnKirjaudu, lPaluu }
                        }
                    },
                    activityIndicator
                }
            };
        }
    }
}
