/*
 * Renders a member-card content level as cards bound to the view model's Items, each built by
 * LuoKortti with an image, name, description and an ActionLink. The link runs the item's own
 * TapCommand. LoadData is awaited on every appearance. A fixed message is shown whenever the view
 * model reports NoData. The activity indicator and the title are both bound to the view model.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Jäsenkortin sisältösivu: kategorian tai ylemmän sisällön alasisällöt kortteina (kuva, nimi,
    /// kuvaus ja "Lue lisää", joka avaa verkkosivun tai seuraavan sisältösivun).
    /// </summary>
    public class MobiilijasenkorttiSisaltosivu : BaseContentPage
    {
        private readonly MobiilijasenkorttiSisaltosivuViewModel viewModel;

        /// <summary>
        /// The view model is stored and used without a null check, so the caller must always supply
        /// one.
        /// </summary>
        public MobiilijasenkorttiSisaltosivu(MobiilijasenkorttiSisaltosivuViewModel viewModel)
        {
            this.viewModel = viewModel;
            BindingContext = viewModel;
            // Bound to Otsikko, so the title updates when the view model sets it.
            this.SetBinding(TitleProperty, nameof(MobiilijasenkorttiSisaltosivuViewModel.Otsikko));
            BackgroundColor = Asetukset.Tyyli.KorttinakymanTaustavari;

            var lblEiTietoja = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Messages.TietojaEiSaatavilla };
            // The text is fixed; only its visibility comes from NoData.
            lblEiTietoja.SetBinding(IsVisibleProperty, nameof(MobiilijasenkorttiSisaltosivuViewModel.NoData));

            var lstSisallot = new StackLayoutList { Spacing = 6, ItemTemplate = new DataTemplate(LuoKortti) };
            lstSisallot.SetBinding(StackLayoutList.ItemsSourceProperty, nameof(MobiilijasenkorttiSisaltosivuViewModel.Items));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(MobiilijasenkorttiSisaltosivuViewModel.IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(MobiilijasenkorttiSisaltosivuViewModel.IsBusy));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = new StackLayout { Padding = new Thickness(6), Children = { lblEiTietoja, lstSisallot } } },
                    activityIndicator
                }
            };
        }

        protected override async void OnAppearing()
        {
            // Calls LoadData on every appearance, including a return from a child page.
            base.OnAppearing();

            // Näkymämalli hakee tiedot vain kerran.
            await viewModel.LoadData();
        }

        /// <summary>
        /// Sisällön kortti: kuva, nimi, kuvaus ja linkki.
        /// </summary>
        private View LuoKortti()
        {
            // AspectFit scales the image to fit inside the card while keeping its proportions.
            var image = new Image { Aspect = Aspect.AspectFit };
            image.SetBinding(Image.SourceProperty, nameof(MobiilijasenkorttiSisaltoViewModel.ImageSource));
            var lblNimi = new Label { Style = Styles.BoldBasicTextStyle };
            lblNimi.SetBinding(Label.TextProperty, nameof(MobiilijasenkorttiSisaltoViewModel.Nimi));
            var lblKuvaus = new Label { Style = (Style)Application.Current.Resources["BasicText"] };
            lblKuvaus.SetBinding(Label.TextProperty, nameof(MobiilijasenkorttiSisaltoViewModel.Kuvaus));
            // Text, command and visibility all come from the item's view model; the link is hidden
            // when NaytaLinkki is false.
            var lnkLinkki = new ActionLink();
            lnkLinkki.SetBinding(Label.TextProperty, nameof(MobiilijasenkorttiSisaltoViewModel.Linkkiteksti));
            lnkLinkki.SetBinding(ActionLink.CommandProperty, nameof(MobiilijasenkorttiSisaltoViewModel.TapCommand));
            lnkLinkki.SetBinding(IsVisibleProperty, nameof(MobiilijasenkorttiSisaltoViewModel.NaytaLinkki));

            var kortti = new StackLayout { Style = Styles.CardMainStyle, Spacing = 4, Children = { image, lblNimi, lblKuvaus, lnkLinkki } };
            return new Grid { Style = Styles.CardOuterStyle, Children = { kortti } };
        }
    }
}
