/*
 * Lets a user subscribe to surveys or messages with a code and remove existing subscriptions; the
 * page owns its TilaaKyselyTaiViestiViewModel and uses it as BindingContext. The code field's text
 * sets VoikoTilata, which both fades the subscribe button through a bound opacity and gates the
 * click handler. The subscription list loads once per page instance, on the first authenticated
 * appearance, and each row's delete icon passes that row's Tilauskoodi to the view model. The
 * status code returned by a subscription attempt decides which message is shown.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Kyselyjen ja viestien tilaus tilauskoodilla: tilatut koodit listana (kunkin voi poistaa) ja
    /// uuden koodin syöttö. Palvelimen vastaus tilaukseen näytetään ilmoituksena.
    /// </summary>
    public class TilaaKyselyTaiViesti : BaseContentPage
    {
        private readonly TilaaKyselyTaiViestiViewModel viewModel = new TilaaKyselyTaiViestiViewModel();
        private readonly Entry txtKoodi;

        public TilaaKyselyTaiViesti()
        {
            BindingContext = viewModel;
            Title = LanguageManager.Labels.TilaaKysely;
            BackgroundColor = Asetukset.Tyyli.KorttinakymanTaustavari;

            var lblOhje = new Label { Style = (Style)Application.Current.Resources["BasicText"], Text = LanguageManager.Labels.Tilausohje };

            txtKoodi = new Entry { Placeholder = LanguageManager.Labels.AnnaTilausKoodi };
            txtKoodi.SetBinding(Entry.TextProperty, nameof(TilaaKyselyTaiViestiViewModel.KoodiFieldText));
            // Input made only of whitespace, such as "   ", sets VoikoTilata to false, the same as
            // an empty field.
            txtKoodi.TextChanged += (s, e) => viewModel.VoikoTilata = !string.IsNullOrWhiteSpace(e.NewTextValue);

            var btnTilaa = new Button { Text = LanguageManager.Labels.Tilaa, Style = (Style)Application.Current.Resources["OrderButton"] };
            // Only opacity follows VoikoTilata and the button stays clickable, so the handler
            // checks the flag again.
            btnTilaa.SetBinding(OpacityProperty, nameof(TilaaKyselyTaiViestiViewModel.VoikoTilataOpacity));
            btnTilaa.Clicked += BtnTilaa_Clicked;

            var lblTilatut = new Label { Style = Styles.BigListHeaderStyle, Text = LanguageManager.Labels.TilatutTilausKoodit };
            // lblTilatut, lblEiTilauksia and lblVirhe each follow their own view model flag, so
            // the view model alone decides which of them are visible.
            lblTilatut.SetBinding(IsVisibleProperty, nameof(TilaaKyselyTaiViestiViewModel.OnkoTilauksia));
            var lblEiTilauksia = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Labels.TilauksiaEiOle };
            lblEiTilauksia.SetBinding(IsVisibleProperty, nameof(TilaaKyselyTaiViestiViewModel.EiTilauksia));
            var lblVirhe = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Labels.TilauksiaEiSaatavilla };
            lblVirhe.SetBinding(IsVisibleProperty, nameof(TilaaKyselyTaiViestiViewModel.LatausFailed));

            // DataTemplate(LuoRivi) builds one row for each Tilauskoodi in Tilaukset.
            var lstTilaukset = new StackLayoutList { Spacing = 6, ItemTemplate = new DataTemplate(LuoRivi) };
            lstTilaukset.SetBinding(StackLayoutList.ItemsSourceProperty, nameof(TilaaKyselyTaiViestiViewModel.Tilaukset));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(TilaaKyselyTaiViestiViewModel.IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(TilaaKyselyTaiViestiViewModel.IsBusy));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView
                    {
                        Content = new StackLayout
                        {
                            Style = (Style)Application.Current.Resources["MainLayout"],
                            Children = { lblOhje, txtKoodi, btnTilaa, lblTilatut, lblEiTilauksia, lblVirhe, lstTilaukset }
                        }
                    },
                    activityIndicator
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // IsLoaded is tested first, so once loaded, later appearances neither reload the list
            // nor call CheckAuthentication.
            if (!viewModel.IsLoaded && CheckAuthentication())
            {
                viewModel.LataaTilaukset();
            }
        }

        private async void BtnTilaa_Clicked(object sender, System.EventArgs e)
        {
            // Taps are ignored while the field is blank or while the view model is busy.
            if (!viewModel.VoikoTilata || viewModel.IsBusy)
            {
                return;
            }

            // Sends the field's current text, which the binding also keeps in KoodiFieldText.
            var tila = await viewModel.Tilaa(txtKoodi.Text);
            switch (tila)
            {
                case ApiResultStatusCode.Ok:
                    // Clearing the field raises TextChanged, which sets VoikoTilata back to false
                    // until a new code is typed.
                    txtKoodi.Text = string.Empty;
                    return;
                case ApiResultStatusCode.AlreadyExists:
                    await DisplayAlert(LanguageManager.Labels.Tilaa, LanguageManager.Labels.TilausJoTehty, LanguageManager.Labels.Sulje);
                    return;
                case ApiResultStatusCode.ItemExpired:
                    await DisplayAlert(LanguageManager.Labels.Tilaa, LanguageManager.Labels.TilausVanhentunut, LanguageManager.Labels.Sulje);
                    return;
                case ApiResultStatusCode.StatusErrorInvalidRequest:
                    await DisplayAlert(LanguageManager.Labels.Tilaa, LanguageManager.Labels.TilauksenKoodiaEiLöydy, LanguageManager.Labels.Sulje);
                    return;
                // Any status not listed above gets the generic failure message.
                default:
                    await DisplayAlert(LanguageManager.Labels.Tilaa, LanguageManager.Labels.TilausEpäonnistui, LanguageManager.Labels.Sulje);
                    return;
            }
        }

        /// <summary>
        /// Tilatun koodin rivi: otsikko ja poistokuvake.
        /// </summary>
        private View LuoRivi()
        {
            var lblOtsikko = new Label { Style = Styles.BoldBasicTextStyle, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            lblOtsikko.SetBinding(Label.TextProperty, nameof(Tilauskoodi.Otsikko));

            var lnkPoista = new ActionLink { Style = Styles.IconStyle, Text = Asetukset.Tekstit.IconTilaaKyselyPoista, StyleId = "Poista", VerticalOptions = LayoutOptions.Center };
            lnkPoista.LinkClicked += async (s, e) =>
            {
                // The handler is attached once per row view and reads the item at click time from
                // the sender's BindingContext, which the link inherits from the row's list item.
                var koodi = (Tilauskoodi)((ActionLink)s).BindingContext;
                // Only a false result is reported, and nothing is shown here on success.
                if (!await viewModel.PoistaTilaus(koodi))
                {
                    await DisplayAlert(LanguageManager.Labels.Tilaa, LanguageManager.Labels.TilauksenPoistaminenEpäonnistui, LanguageManager.Labels.Sulje);
                }
            };

            // CardMainStyle gives the row 10 units of padding on white, and the outer Grid's
            // CardOuterStyle adds 1 unit of border colour around it.
            var rivi = new StackLayout { Style = Styles.CardMainStyle, Orientation = StackOrientation.Horizontal, Children = { lblOtsikko, lnkPoista } };
            return new Grid { Style = Styles.CardOuterStyle, Children = { rivi } };
        }
    }
}
