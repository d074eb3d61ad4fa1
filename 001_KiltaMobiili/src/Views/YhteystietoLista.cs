/*
 * Builds one contact tab: status labels and a card list in a scroll view, under a spinner, all
 * bound to a view model chosen by the virtual CreateViewModel. The constructor creates that view
 * model, sets its empty-list text and makes it the binding context. OnAppearing asks it to load
 * only when CheckAuthentication succeeds. LuoKortti renders each contact as a card whose optional
 * lines and links hide themselves through matching visibility flags.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BasePages;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Yhteystiedot-sivun välilehti: yhteystiedot kortteina (puhelin, sähköposti, osoite kartalle,
    /// verkkosivut). Näkymämallin valitsee CreateViewModel; aliluokat vaihtavat sen
    /// (ammattiosastot, luottamusmiehet). Tiedot haetaan sivun ensimmäisellä näyttökerralla.
    /// </summary>
    public class YhteystietoLista : BaseContentPage
    {
        private readonly YhteystietoListaViewModel viewModel;
        private readonly bool jasenyhdistykset;
        /// <summary>
        /// Read by LuoKortti each time a card is built to decide whether the save link is added.
        /// </summary>
        private readonly bool naytaTallenna;

        /// <param name="title">Välilehden otsikko.</param>
        /// <param name="jasenyhdistykset">Näytetäänkö jäsenyhdistysten henkilöt (roolit) yhteystietojen sijaan.</param>
        /// <param name="yhteystiedotHaettuNolla">Teksti, kun yhteystietoja ei ole (oletus asetuksista).</param>
        /// <param name="naytaTallenna">Näytetäänkö korteissa linkki, joka tallentaa yhteystiedon puhelimeen.</param>
        public YhteystietoLista(string title, bool jasenyhdistykset, string yhteystiedotHaettuNolla = null, bool naytaTallenna = false)
        {
            Title = title;
            this.jasenyhdistykset = jasenyhdistykset;
            this.naytaTallenna = naytaTallenna;
            BackgroundColor = Asetukset.Tyyli.KorttinakymanTaustavari;

            // CreateViewModel is virtual and called from this constructor, so an override runs
            // before the subclass constructor body and cannot rely on that subclass's fields. The
            // cast throws InvalidCastException unless the override returns a
            // YhteystietoListaViewModel or a derived type.
            viewModel = (YhteystietoListaViewModel)CreateViewModel();
            // Only a null argument falls back to the settings text; an empty string from the
            // caller is kept as is.
            viewModel.DataCountZeroText = yhteystiedotHaettuNolla ?? Asetukset.Tekstit.YhteystiedotHaettuNolla;
            BindingContext = viewModel;

            // The error label's text is fixed and only its visibility follows
            // InformationNotAvailable, while the empty-list label below takes both text and
            // visibility from the view model.
            var lblVirhe = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center, Text = Asetukset.Tekstit.YhteystiedotHaettuVirhe };
            lblVirhe.SetBinding(IsVisibleProperty, nameof(YhteystietoListaViewModel.InformationNotAvailable));
            var lblEiTietoja = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center };
            lblEiTietoja.SetBinding(Label.TextProperty, nameof(YhteystietoListaViewModel.DataCountZeroText));
            lblEiTietoja.SetBinding(IsVisibleProperty, nameof(YhteystietoListaViewModel.DataCountZero));

            // The DataTemplate builds content by calling LuoKortti, so each card created from it
            // gets its own controls and bindings.
            var lstYhteystiedot = new StackLayoutList { Spacing = 6, ItemTemplate = new DataTemplate(LuoKortti) };
            lstYhteystiedot.SetBinding(StackLayoutList.ItemsSourceProperty, nameof(YhteystietoListaViewModel.Yhteystiedot));

            var activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center, Color = Asetukset.Tyyli.ActivityIndicatorVari };
            // nameof(IsBusy) only yields the string "IsBusy"; with no Source set, the path
            // resolves against the view model, not the page's own IsBusy.
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusy));
            activityIndicator.SetBinding(IsVisibleProperty, nameof(IsBusy));

            Content = new Grid
            {
                Children =
                {
                    new ScrollView { Content = new StackLayout { Padding = new Thickness(6), Children = { lblVirhe, lblEiTietoja, lstYhteystiedot } } },
                    activityIndicator
                }
            };
        }

        /// <summary>
        /// Välilehden näkymämalli; aliluokat palauttavat omansa (YhteystietoListaViewModelista perittynä).
        /// </summary>
        protected virtual ViewModelBase CreateViewModel() => new YhteystietoListaViewModel(KiltaAuthenticationManager);

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Näkymämalli hakee tiedot vain kerran (DataLoaded).
            if (CheckAuthentication())
            {
                // Runs on each appearance that passes CheckAuthentication, looking up the
                // IContactHandler again each time; a failed check skips loading.
                viewModel.LoadData(jasenyhdistykset, DependencyService.Get<IContactHandler>());
            }
        }

        /// <summary>
        /// Yhteystiedon kortti: nimi, lisänimi, organisaatio, lisätiedot ja linkit.
        /// </summary>
        private View LuoKortti()
        {
            // Paths name YhteystietoViewModel properties and resolve against the card's binding
            // context. The name label has no visibility binding and is always shown.
            var lblNimi = new Label { Style = Styles.BoldBasicTextStyle };
            lblNimi.SetBinding(Label.TextProperty, nameof(YhteystietoViewModel.Nimi));
            var lblLisanimi = Teksti(nameof(YhteystietoViewModel.Lisanimi), nameof(YhteystietoViewModel.LisanimiLoytyy));
            var lblOrganisaatio = Teksti(nameof(YhteystietoViewModel.OrganisaatioNimi), nameof(YhteystietoViewModel.OrganisaatioLoytyy));
            var lblLisatiedot = Teksti(nameof(YhteystietoViewModel.Lisatiedot), nameof(YhteystietoViewModel.LisatiedotLoytyy));

            // Shown text and dialled value come from different properties: PuhelinOtsikko is
            // displayed, Puhelin goes to PhoneNumber. The email link below likewise shows Email
            // and uses EmailAddress.
            var lnkPuhelin = new PhoneNumberLink();
            lnkPuhelin.SetBinding(Label.TextProperty, nameof(YhteystietoViewModel.PuhelinOtsikko));
            lnkPuhelin.SetBinding(PhoneNumberLink.PhoneNumberProperty, nameof(YhteystietoViewModel.Puhelin));
            lnkPuhelin.SetBinding(IsVisibleProperty, nameof(YhteystietoViewModel.PuhelinLoytyy));

            var lnkEmail = new EmailLink();
            lnkEmail.SetBinding(Label.TextProperty, nameof(YhteystietoViewModel.Email));
            lnkEmail.SetBinding(EmailLink.EmailAddressProperty, nameof(YhteystietoViewModel.EmailAddress));
            lnkEmail.SetBinding(IsVisibleProperty, nameof(YhteystietoViewModel.EmailLoytyy));

            // Tapping the address runs the item's MapLinkTapCommand.
            var lnkOsoite = new ActionLink();
            lnkOsoite.SetBinding(Label.TextProperty, nameof(YhteystietoViewModel.Osoite));
            lnkOsoite.SetBinding(ActionLink.CommandProperty, nameof(YhteystietoViewModel.MapLinkTapCommand));
            lnkOsoite.SetBinding(IsVisibleProperty, nameof(YhteystietoViewModel.OsoiteLoytyy));

            var lnkWww = Verkkolinkki(nameof(YhteystietoViewModel.Www), nameof(YhteystietoViewModel.WwwLoytyy));

            // Child order is display order; the three social links are built inline by
            // Verkkolinkki, like lnkWww.
            var kortti = new StackLayout
            {
                Style = Styles.CardMainStyle,
                Spacing = 4,
                Children =
                {
                    lblNimi, lblLisanimi, lblOrganisaatio, lblLisatiedot, lnkPuhelin, lnkEmail, lnkOsoite, lnkWww,
                    Verkkolinkki(nameof(YhteystietoViewModel.FacebookUrl), nameof(YhteystietoViewModel.FacebookLoytyy)),
                    Verkkolinkki(nameof(YhteystietoViewModel.TwitterUrl), nameof(YhteystietoViewModel.TwitterLoytyy)),
                    Verkkolinkki(nameof(YhteystietoViewModel.InstagramUrl), nameof(YhteystietoViewModel.InstagramLoytyy))
                }
            };

            // naytaTallenna is fixed at construction, so either every card in this list has the
            // save link or none does. The link has no visibility binding of its own.
            if (naytaTallenna)
            {
                var lnkTallenna = new ActionLink { Text = LanguageManager.Labels.Tallenna, Margin = new Thickness(0, 6, 0, 0) };
                lnkTallenna.SetBinding(ActionLink.CommandProperty, nameof(YhteystietoViewModel.SaveContactCommand));
                kortti.Children.Add(lnkTallenna);
            }

            return new Grid { Style = Styles.CardOuterStyle, Children = { kortti } };
        }

        /// <summary>
        /// Pairs a text path with a boolean visibility path, so each optional line shows only while
        /// its flag is true.
        /// </summary>
        private static Label Teksti(string polku, string nakyvyys)
        {
            var label = new Label { Style = Styles.SmallListHeaderStyle };
            label.SetBinding(Label.TextProperty, polku);
            label.SetBinding(IsVisibleProperty, nakyvyys);
            return label;
        }

        private static WebLink Verkkolinkki(string polku, string nakyvyys)
        {
            var link = new WebLink();
            link.SetBinding(Label.TextProperty, polku);
            // The same path feeds both the text and NavigateUrl, so the link shows the address it
            // opens.
            link.SetBinding(WebLink.NavigateUrlProperty, polku);
            link.SetBinding(IsVisibleProperty, nakyvyys);
            return link;
        }
    }
}
