/*
 * Shows the user's valid memberships as association cards. The constructor binds the page to a
 * YhdistyskortitViewModel: its Items feed a list of cards built by LuoKortti, and its Virheviesti
 * drives an error label. The first authenticated OnAppearing fetches memberships and roles and
 * stores them in the protected fields. It then calls the overridable AsetaYhdistystiedotKortit to
 * turn them into Items. Each card is a column of Rivi rows with the icon beside the content, and
 * each row is shown or hidden through the shared converter according to its own bound value.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using KiltaMobiili.Views.Converters;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Voimassa olevat jäsenyydet yhdistyskortteina: yhdistys, jäsenlaji, alkupäivä, lisätiedot,
    /// yhdistyksen roolit ja verkkosivut. Tiedot haetaan sivun ensimmäisellä näyttökerralla.
    /// </summary>
    public class JasenyhdistysKortit : BaseContentPage
    {
        /// <summary>
        /// Käyttäjän voimassa olevat jäsenyydet (asetetaan ennen AsetaYhdistystiedotKortit-kutsua).
        /// </summary>
        protected IEnumerable<Jasenyys> jasenyydet = Enumerable.Empty<Jasenyys>();

        /// <summary>
        /// Käyttäjän yhdistysten roolit.
        /// </summary>
        protected IEnumerable<Rooli> roolit = Enumerable.Empty<Rooli>();

        private readonly StackLayoutList lstKortit;
        /// <summary>
        /// One converter instance serves every visibility binding on the page, including those
        /// inside the card templates.
        /// </summary>
        private readonly NullToVisibilityConverter nullToVisibility = new NullToVisibilityConverter();

        public JasenyhdistysKortit(TahoViewModel viewModel)
        {
            Title = Asetukset.Tekstit.JasenyhdistyksetOtsikko;
            // The tab icon is set only when one is configured.
            if (!string.IsNullOrEmpty(Asetukset.TabKuvakeYhdistys))
            {
                IconImageSource = Asetukset.TabKuvakeYhdistys;
            }
            BackgroundColor = Asetukset.Tyyli.KorttinakymanTaustavari;

            KortitViewModel = new YhdistyskortitViewModel();
            BindingContext = KortitViewModel;

            var lblVirhe = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center };
            lblVirhe.SetBinding(Label.TextProperty, nameof(YhdistyskortitViewModel.Virheviesti));
            // The label's text and its visibility both follow Virheviesti, the latter through the
            // converter.
            lblVirhe.SetBinding(IsVisibleProperty, nameof(YhdistyskortitViewModel.Virheviesti), converter: nullToVisibility);

            // LuoKortti is the template's factory, so a fresh card view is built each time the
            // template is applied.
            lstKortit = new StackLayoutList { Spacing = 6, ItemTemplate = new DataTemplate(LuoKortti) };
            lstKortit.SetBinding(StackLayoutList.ItemsSourceProperty, nameof(YhdistyskortitViewModel.Items));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            // The IsBusy path resolves on KortitViewModel, the BindingContext, which OnAppearing
            // sets around the fetch.
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = new StackLayout { Padding = new Thickness(6), Children = { lblVirhe, lstKortit } } },
                    activityIndicator
                }
            };
        }

        /// <summary>
        /// Sivun kortit.
        /// </summary>
        protected YhdistyskortitViewModel KortitViewModel { get; }

        /// <summary>
        /// Muodostaa kortit jäsenyyksistä ja rooleista.
        /// </summary>
        public virtual void AsetaYhdistystiedotKortit()
        {
            // Memberships without a Jasenyhdistys get no card, and every card receives the same
            // full roolit collection. Items is replaced by a new collection each time rather than
            // edited.
            KortitViewModel.Items = new ObservableCollection<YhdistyskorttiViewModel>(jasenyydet
                .Where(x => x.Jasenyhdistys != null)
                .Select(x => new YhdistyskorttiViewModel(x.Jasenyhdistys, x, roolit)));
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // An unauthenticated visit returns before ContentCreated is set, so a later visit
            // tries again. Once the flag is set, the fetch never repeats on this page instance.
            if (ContentCreated || !CheckAuthentication())
            {
                return;
            }
            // Set before the awaited fetch, so an appearance during loading does not start a
            // second one.
            ContentCreated = true;

            KortitViewModel.IsBusy = true;
            var haku = new YhdistystiedotViewModel(KiltaAuthenticationManager);
            await haku.HaeJasenyydetJaRoolit();
            // Stored in the protected fields so that an override of AsetaYhdistystiedotKortit can
            // read them.
            jasenyydet = haku.VoimassaolevatJasenyydet;
            roolit = haku.Roolit;
            AsetaYhdistystiedotKortit();
            // The error message is set after the cards, so cards and message can both show.
            KortitViewModel.Virheviesti = haku.Virheviesti;
            KortitViewModel.IsBusy = false;
        }

        /// <summary>
        /// Yhden jäsenyyden kortti.
        /// </summary>
        private View LuoKortti()
        {
            var tekstit = Asetukset.Tekstit;

            var lblNimi = new Label { Style = Styles.BigListHeaderStyle };
            lblNimi.SetBinding(Label.TextProperty, nameof(YhdistyskorttiViewModel.Nimi));

            var lblJasenlaji = new Label { Style = Styles.BoldBasicTextStyle };
            lblJasenlaji.SetBinding(Label.TextProperty, nameof(YhdistyskorttiViewModel.Jasenlaji));

            var lblLiittymispvm = new Label { Style = Styles.BoldBasicTextStyle };
            lblLiittymispvm.SetBinding(Label.TextProperty, nameof(YhdistyskorttiViewModel.Liittymispvm));

            var lblLisatiedotOtsikko = new Label { Style = Styles.SmallListHeaderStyle };
            lblLisatiedotOtsikko.SetBinding(Label.TextProperty, nameof(YhdistyskorttiViewModel.LisatiedotOtsikko));
            var lblLisatiedot = new Label { Style = Styles.BoldBasicTextStyle };
            lblLisatiedot.SetBinding(Label.TextProperty, nameof(YhdistyskorttiViewModel.Lisatiedot));

            // Roles form a nested list inside the card, built by LuoRooli.
            var lstRoolit = new StackLayoutList { Spacing = 0, ItemTemplate = new DataTemplate(LuoRooli) };
            lstRoolit.SetBinding(StackLayoutList.ItemsSourceProperty, nameof(YhdistyskorttiViewModel.Roolit));

            var lnkWww = new WebLink { Style = Styles.LinkStyle };
            lnkWww.SetBinding(Label.TextProperty, nameof(YhdistyskorttiViewModel.Www));
            lnkWww.SetBinding(WebLink.NavigateUrlProperty, nameof(YhdistyskorttiViewModel.Www));

            // The name has no icon and no visibility binding, and the start-date row adds a fixed
            // Alkupvm caption above the date.
            var kortti = new StackLayout
            {
                Spacing = 4,
                Children =
                {
                    lblNimi,
                    Rivi(tekstit.IconYhdistysTiedotJasenlaji, nameof(YhdistyskorttiViewModel.Jasenlaji), lblJasenlaji),
                    Rivi(tekstit.IconYhdistysTiedotLiittymispvm, nameof(YhdistyskorttiViewModel.Liittymispvm), new Label { Style = Styles.SmallListHeaderStyle, Text = LanguageManager.Labels.Alkupvm }, lblLiittymispvm),
                    Rivi(tekstit.IconVanhaYhdistysTiedotLisatiedot, nameof(YhdistyskorttiViewModel.Lisatiedot), lblLisatiedotOtsikko, lblLisatiedot),
                    lstRoolit,
                    Rivi(tekstit.IconOmatTiedotJasenyhdistysWww, nameof(YhdistyskorttiViewModel.Www), lnkWww),
                }
            };

            // The outer grid and the inner stack take their card look from CardOuterStyle and
            // CardMainStyle.
            return new Grid
            {
                Style = Styles.CardOuterStyle,
                Children = { new StackLayout { Style = Styles.CardMainStyle, Children = { kortti } } }
            };
        }

        /// <summary>
        /// Roolin rivi: roolin nimi ja henkilö.
        /// </summary>
        private View LuoRooli()
        {
            var lblRooli = new Label { Style = Styles.SmallListHeaderStyle };
            lblRooli.SetBinding(Label.TextProperty, nameof(Rooli.RooliNimi));
            var lblHenkilo = new Label { Style = Styles.BoldBasicTextStyle };
            // A nested string path: the label shows the KokoNimi of the role's Henkilo.
            lblHenkilo.SetBinding(Label.TextProperty, "Henkilo.KokoNimi");
            // The whole row, role name included, follows Henkilo rather than RooliNimi.
            return Rivi(Asetukset.Tekstit.IconVanhaYhdistysTiedotRooliNimi, nameof(Rooli.Henkilo), lblRooli, lblHenkilo);
        }

        /// <summary>
        /// Ikoni ja sisältö vierekkäin; rivi näkyy, kun näkyvyyspolun arvo ei ole tyhjä.
        /// </summary>
        private Grid Rivi(string ikoni, string nakyvyysPolku, params View[] sisalto)
        {
            // The icon is the text glyph from Asetukset.Tekstit, styled with the BasicIcon
            // resource.
            var icon = new CustomLabel
            {
                Text = ikoni,
                TextColor = Asetukset.Tyyli.IkoniVari,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Style = (Style)Application.Current.Resources["BasicIcon"]
            };
            var stack = new StackLayout { Spacing = 1 };
            foreach (var view in sisalto)
            {
                stack.Children.Add(view);
            }
            // Only the content is placed in column 1; the icon stays in the default column 0.
            Grid.SetColumn(stack, 1);

            // Star widths of 16 and 84 split the row by proportion: on a 300-wide row the icon
            // column gets 48 and the content 252.
            var grid = new Grid
            {
                Padding = new Thickness(0, 6, 0, 0),
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(84, GridUnitType.Star) } },
                Children = { icon, stack }
            };
            // The whole row, icon included, is shown or hidden by the converter on the given path.
            grid.SetBinding(IsVisibleProperty, nakyvyysPolku, converter: nullToVisibility);
            return grid;
        }
    }
}
