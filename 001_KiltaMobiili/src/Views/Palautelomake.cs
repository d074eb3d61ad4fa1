/*
 * Builds a feedback form in code whose controls bind to a PalautelomakeViewModel, which is both
 * the page's BindingContext and a field. Each time the page appears and authentication passes, the
 * view model reloads its data, and that fills the recipient picker through the Vastaanottajat
 * binding. The picker passes the chosen recipient to the view model through an event handler
 * rather than a binding. The send button checks busy state, text and recipient in that order
 * before handing the page to HandleSubmit.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Palautelomake: palautteen saaja (jäsenyhdistykset ja yhteystiedot), palautteen teksti ja
    /// lähetys palvelimelle. Tyhjää palautetta tai valitsematonta saajaa ei lähetetä.
    /// </summary>
    public class Palautelomake : BaseContentPage
    {
        /// <summary>
        /// Kept in a field as well as in BindingContext, so the handlers can call the view model
        /// directly without casting.
        /// </summary>
        private readonly PalautelomakeViewModel viewModel;
        private readonly Picker pckSaaja;
        private readonly Editor txtPalaute;

        public Palautelomake(PalautelomakeViewModel viewModel)
        {
            this.viewModel = viewModel;
            BindingContext = viewModel;
            Title = LanguageManager.Labels.Palautelomake;

            var lblOhje = new Label { Style = (Style)Application.Current.Resources["BasicText"] };
            lblOhje.SetBinding(Label.TextProperty, nameof(PalautelomakeViewModel.Ohjeteksti));
            lblOhje.IsVisible = !string.IsNullOrEmpty(viewModel.Ohjeteksti);

            // ItemDisplayBinding shows each recipient's Nimi, while SelectedItem stays the whole
            // PalautteenSaajaViewModel, which the handler below relies on.
            pckSaaja = new Picker { Title = LanguageManager.Labels.ValitsePalautteenSaaja, ItemDisplayBinding = new Binding(nameof(PalautteenSaajaViewModel.Nimi)) };
            pckSaaja.SetBinding(Picker.ItemsSourceProperty, nameof(PalautelomakeViewModel.Vastaanottajat));
            // Valinta viedään näkymämalliin vain, kun saaja on valittu (tyhjä valinta ei kelpaa sille).
            pckSaaja.SelectedIndexChanged += (s, e) =>
            {
                // When SelectedIndex becomes -1, SelectedItem is null and the pattern match fails,
                // so the earlier choice stays in the view model.
                if (pckSaaja.SelectedItem is PalautteenSaajaViewModel saaja)
                {
                    viewModel.ValittuVastaanottaja = saaja;
                }
            };

            txtPalaute = new Editor { Placeholder = LanguageManager.Labels.AnnaPalautetta, HeightRequest = 150, AutoSize = EditorAutoSizeOption.TextChanges };
            txtPalaute.SetBinding(Editor.TextProperty, nameof(PalautelomakeViewModel.Palaute));

            var btnLaheta = new Button { Text = LanguageManager.Labels.LahetaTiedot, Style = (Style)Application.Current.Resources["OrderButton"] };
            // Only opacity is bound, and the button stays clickable, so the checks in
            // BtnLaheta_Clicked are what stop an invalid send.
            btnLaheta.SetBinding(OpacityProperty, nameof(PalautelomakeViewModel.ButtonOpacity));
            btnLaheta.Clicked += BtnLaheta_Clicked;

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(PalautelomakeViewModel.IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(PalautelomakeViewModel.IsBusy));

            // The indicator sits in the same Grid cell after the scroll view, so it is drawn over
            // the form while IsBusy is true.
            Content = new Grid
            {
                Children =
                {
                    new ScrollView
                    {
                        Content = new StackLayout
                        {
                            Style = (Style)Application.Current.Resources["MainLayout"],
                            Children =
                            {
                                lblOhje,
                                new Label { Style = Styles.SmallListHeaderStyle, Text = LanguageManager.Labels.PalautteenSaaja },
                                pckSaaja,
                                txtPalaute,
                                btnLaheta
                            }
                        }
                    },
                    activityIndicator
                }
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Loading runs only for an authenticated user and repeats on every appearance, so
            // coming back to the page refreshes the recipients.
            if (CheckAuthentication())
            {
                await viewModel.LataaTiedot();
            }
        }

        private async void BtnLaheta_Clicked(object sender, System.EventArgs e)
        {
            // A tap while the view model is busy is ignored, so a send cannot start during loading
            // or while another busy operation runs.
            if (viewModel.IsBusy)
            {
                return;
            }

            // Tyhjä palaute tai valitsematon saaja torjutaan ennen lähetystä.
            if (string.IsNullOrWhiteSpace(viewModel.Palaute))
            {
                // IsNullOrWhiteSpace also rejects text made only of spaces or line breaks, so a
                // text of "  " shows this alert.
                await DisplayAlert(LanguageManager.Labels.ToimintoEpaonnistui, LanguageManager.Messages.KirjoitaPalautteesiTekstikenttaan, LanguageManager.Labels.Sulje);
                return;
            }
            // The recipient is checked after the text, so if both are missing the user sees only
            // the text alert on the first tap.
            if (viewModel.ValittuVastaanottaja == null)
            {
                await DisplayAlert(LanguageManager.Labels.ToimintoEpaonnistui, LanguageManager.Labels.ValitsePalautteenSaaja, LanguageManager.Labels.Sulje);
                return;
            }

            viewModel.HandleSubmit(this);
        }
    }
}
