/*
 * Shows the member's messages as cards built from a local store, which is topped up from the web
 * API when a network connection is available. On each authenticated appearance it asks the server
 * only for messages after the newest stored id. It writes a successful result into the local
 * repository and then rebuilds the shown collection from the whole store. If the download fails or
 * is skipped, the messages already stored still appear. The page sets no BindingContext: the list
 * reads the collection directly, and each card binds to a MobiiliviestiViewModel.
 */
using System.Collections.ObjectModel;
using System.Linq;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using KiltaMobiili.WebApi;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Jäsenen viestit uusin ensin. Palvelimelta haetaan viimeisimmän tallennetun viestin jälkeen
    /// tulleet viestit ja tallennetaan ne puhelimen tietokantaan, josta lista näytetään (myös ilman
    /// verkkoyhteyttä). Viestin linkki avautuu selaimeen.
    /// </summary>
    public class Viestit : BaseContentPage
    {
        /// <summary>
        /// The same collection instance is cleared and refilled on every appearance, so the list
        /// keeps a single ItemsSource throughout.
        /// </summary>
        private readonly ObservableCollection<MobiiliviestiViewModel> viestit = new ObservableCollection<MobiiliviestiViewModel>();
        private readonly Label lblEiViesteja;

        public Viestit()
        {
            Title = Asetukset.Tekstit.OtsikkoEtusivuViestit;
            BackgroundColor = Asetukset.Tyyli.KorttinakymanTaustavari;

            lblEiViesteja = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Messages.ViestejaEiSaatavilla, IsVisible = false };

            var lstViestit = new StackLayoutList { Spacing = 6, ItemTemplate = new DataTemplate(LuoRivi), ItemsSource = viestit };

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            // source: this points the binding at the page's own IsBusy, because the page sets no
            // BindingContext.
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(IsBusy), source: this));
            activityIndicator.SetBinding(IsVisibleProperty, new Binding(nameof(IsBusy), source: this));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = new StackLayout { Padding = new Thickness(6), Children = { lblEiViesteja, lstViestit } } },
                    activityIndicator
                }
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (!CheckAuthentication())
            {
                return;
            }

            // IsBusy is raised before the download and lowered only after the list is rebuilt, so
            // the indicator covers the whole load.
            IsBusy = true;
            var repository = new MobiiliviestiRepository();
            if (NetworkHelper.IsConnectionAvailable())
            {
                var webRepository = new MobiiliviestiWebRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken);
                // Passing the newest stored id limits the download to messages newer than it.
                var result = await webRepository.GetAll(KiltaAuthenticationManager.UserData.TahoId, repository.GetLatestMessageId());
                // A failed result is dropped without any message, and the list below is built from
                // what is already stored.
                if (result.StatusOk)
                {
                    repository.AddOrUpdateAll(result.Result);
                }
            }

            // Clearing first keeps a repeated appearance from adding every message a second time.
            viestit.Clear();
            // Messages whose Ohjaus is Deleted are skipped, and ties in Luotu are ordered by Id,
            // so two messages created at the same moment with Id 7 and 9 show 9 first.
            foreach (var viesti in repository.GetAll().Where(x => x.Ohjaus != MobiiliviestienOhjaus.Deleted).OrderByDescending(x => x.Luotu).ThenByDescending(x => x.Id))
            {
                viestit.Add(new MobiiliviestiViewModel(viesti));
            }
            // The empty-list label appears when nothing is left after filtering, whether or not a
            // download took place.
            lblEiViesteja.IsVisible = viestit.Count == 0;
            IsBusy = false;
        }

        /// <summary>
        /// Viestin kortti: otsikko, viesti, allekirjoitus (aika ja lähettäjä) ja linkki.
        /// </summary>
        private View LuoRivi()
        {
            var lblOtsikko = new Label { Style = Styles.BoldBasicTextStyle };
            lblOtsikko.SetBinding(Label.TextProperty, nameof(MobiiliviestiViewModel.Otsikko));
            // The title label is hidden when OtsikkoLoytyy is false, and the link below is hidden
            // in the same way through UrlLoytyy.
            lblOtsikko.SetBinding(IsVisibleProperty, nameof(MobiiliviestiViewModel.OtsikkoLoytyy));
            var lblViesti = new Label { Style = (Style)Application.Current.Resources["BasicText"] };
            lblViesti.SetBinding(Label.TextProperty, nameof(MobiiliviestiViewModel.Viesti));
            var lblAllekirjoitus = new Label { Style = Styles.SmallListHeaderStyle };
            lblAllekirjoitus.SetBinding(Label.TextProperty, nameof(MobiiliviestiViewModel.ViestinAllekirjoitus));
            var lnkLinkki = new ActionLink();
            lnkLinkki.SetBinding(Label.TextProperty, nameof(MobiiliviestiViewModel.Linkkiteksti));
            lnkLinkki.SetBinding(ActionLink.CommandProperty, nameof(MobiiliviestiViewModel.AvaaLinkkiCommand));
            lnkLinkki.SetBinding(IsVisibleProperty, nameof(MobiiliviestiViewModel.UrlLoytyy));

            var kortti = new StackLayout { Style = Styles.CardMainStyle, Spacing = 4, Children = { lblOtsikko, lblViesti, lblAllekirjoitus, lnkLinkki } };
            return new Grid { Style = Styles.CardOuterStyle, Children = { kortti } };
        }
    }
}
