/*
 * Shows links as cards in a StackLayoutList bound to an ObservableCollection. The collection is
 * filled once, on first appearance, from LinkkiUnifiedRepository, and a tapped card opens its Url
 * through UiUtils.OpenUriAsync. An ActivityIndicator shares the Grid cell with the list, drawn on
 * top, and follows the page's own IsBusy, which OnAppearing sets around the fetch. When nothing is
 * shown, lblVirhe tells an OK response with no links apart from a failed one.
 */
using System.Collections.ObjectModel;
using System.Linq;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Linkit palvelimelta (tallennetaan myös puhelimeen); linkin napautus avaa sen selaimeen.
    /// </summary>
    public class LinkitLista : BaseContentPage
    {
        /// <summary>
        /// Assigned directly as ItemsSource, so each Add in OnAppearing shows a card at once;
        /// readonly keeps the list pointing at this same instance.
        /// </summary>
        private readonly ObservableCollection<Linkki> linkit = new ObservableCollection<Linkki>();
        private readonly Label lblVirhe;

        public LinkitLista()
        {
            Title = LanguageManager.Labels.Linkit;
            BackgroundColor = Asetukset.Tyyli.KorttinakymanTaustavari;

            // Hidden until OnAppearing finds the collection still empty after loading.
            lblVirhe = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center, IsVisible = false };

            var lstLinkit = new StackLayoutList { Spacing = 6, ItemTemplate = new DataTemplate(LuoRivi), ItemsSource = linkit };
            lstLinkit.Tapped += async (s, e) => await UiUtils.OpenUriAsync(((Linkki)e.Item).Url);

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            // The source is set explicitly to the page, so the indicator follows the page's IsBusy
            // whatever the BindingContext is.
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(IsBusy), source: this));
            activityIndicator.SetBinding(IsVisibleProperty, new Binding(nameof(IsBusy), source: this));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = new StackLayout { Padding = new Thickness(6), Children = { lblVirhe, lstLinkit } } },
                    activityIndicator
                }
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // ContentCreated limits the fetch to once per page instance, so later appearances do
            // not add the same links again. A failed CheckAuthentication leaves it false, so the
            // next appearance tries again.
            if (ContentCreated || !CheckAuthentication())
            {
                return;
            }
            ContentCreated = true;

            IsBusy = true;
            // Ilman palvelimen vastausta näytetään puhelimeen aiemmin tallennetut linkit.
            var result = await new LinkkiUnifiedRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken).HaeLinkit();
            // Sorted ascending by Jarjestys; links with Jarjestys 3, 1, 2 are added in the order
            // 1, 2, 3.
            foreach (var linkki in result.Result.OrderBy(x => x.Jarjestys))
            {
                linkit.Add(linkki);
            }

            if (linkit.Count == 0)
            {
                // StatusOk true with zero links gives LinkkejaEiOle; false gives
                // LinkkejaEiSaatavilla.
                lblVirhe.Text = result.StatusOk ? LanguageManager.Labels.LinkkejaEiOle : LanguageManager.Labels.LinkkejaEiSaatavilla;
                lblVirhe.IsVisible = true;
            }
            IsBusy = false;
        }

        /// <summary>
        /// Linkin kortti: otsikko linkkinä ja kuvaus.
        /// </summary>
        private View LuoRivi()
        {
            var lblOtsikko = new Label { Style = Styles.LinkStyle, FontAttributes = FontAttributes.Bold };
            lblOtsikko.SetBinding(Label.TextProperty, nameof(Linkki.Otsikko));
            var lblKuvaus = new Label { Style = Styles.SmallListHeaderStyle };
            lblKuvaus.SetBinding(Label.TextProperty, nameof(Linkki.Kuvaus));

            var kortti = new StackLayout { Style = Styles.CardMainStyle, Spacing = 2, Children = { lblOtsikko, lblKuvaus } };
            return new Grid { Style = Styles.CardOuterStyle, Children = { kortti } };
        }
    }
}
