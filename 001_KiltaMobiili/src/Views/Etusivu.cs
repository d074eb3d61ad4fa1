/*
 * Builds the home page shown after login. From top to bottom it holds an optional news strip, the
 * membership card (front and possibly back) and the main menu, optionally over a background image.
 * The constructor creates the card's TahoViewModel and then the page view model through virtual
 * factory methods, so a derived page can replace both. Card texts and the barcode are added on the
 * first authenticated appearance, and later appearances reload user data when online. Every
 * appearance then fetches menu notices when enabled and reloads the news. One flag keeps menu taps
 * from opening two pages at once.
 */
using System;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Etusivu kirjautumisen jälkeen: uutislohko (kun uutissyöte on asetettu), jäsenkortti etu- ja
    /// takapuolineen, päävalikko huomioineen sekä toimintovalikko yläpalkissa.
    /// Brändit vaihtavat näkymämallit (CreatePageViewModel, CreateViewModel) ja kortin tekstit
    /// (MuodostaJasenkortti).
    /// </summary>
    public class Etusivu : BaseContentPage
    {
        /// <summary>
        /// Kortin kuvasuhde (korkeus / leveys), luottokortin mitoin.
        /// </summary>
        private const double KortinKuvasuhde = 0.63;

        /// <summary>
        /// Protected so derived pages can reach whatever CreatePageViewModel returned.
        /// MainMenuItems and TahoViewModel are read from it.
        /// </summary>
        protected EtusivuViewModel viewModel;

        /// <summary>
        /// Both news fields stay null when no RSS feed is set. OnAppearing and OnDisappearing test
        /// uutislohko for null before using either one.
        /// </summary>
        private readonly UutislohkoViewModel uutislohko;
        private readonly StackLayout uutislohkoNakyma;
        private readonly Grid jasenkortti;
        private readonly RelativeLayout containerEtu;
        private readonly RelativeLayout containerTaka;
        private readonly Image imgJasenkortti;
        private readonly Image imgJasenkorttiTaka;
        private readonly StackLayoutList paavalikko;
        /// <summary>
        /// True while a menu item is being opened; AvaaValikonKohta ignores taps until it is
        /// cleared.
        /// </summary>
        private bool navigointiKaynnissa;

        public Etusivu()
        {
            // Etusivulta ei palata kirjautumissivulle takaisin-painikkeella; uloskirjautuminen tehdään toimintovalikosta.
            NavigationPage.SetHasBackButton(this, false);
            var tyyli = Asetukset.Tyyli;
            BackgroundColor = tyyli.EtusivunTaustavari;

            // The card view model is created first because the page view model takes it as a
            // constructor argument.
            var tahoViewModel = CreateViewModel(KiltaAuthenticationManager.UserData, Asetukset);
            viewModel = CreatePageViewModel(KiltaAuthenticationManager, tahoViewModel);
            BindingContext = viewModel;

            // The options item shows the action menu that UiUtils builds for this page and the
            // current authentication manager.
            ToolbarItems.Add(new ToolbarItem(LanguageManager.Labels.Valinnat, null, async () => await UiUtils.NaytaToimintovalikko(this, KiltaAuthenticationManager)));

            var sisalto = new StackLayout { Spacing = tyyli.EtusivuElementtiryhmienValit, Padding = new Thickness(0, 0, 0, 10) };

            // Uutislohko näytetään vain, kun sovelluksella on uutissyöte.
            if (!string.IsNullOrEmpty(Asetukset.RSSFeedUrl))
            {
                uutislohko = new UutislohkoViewModel(this);
                uutislohkoNakyma = LuoUutislohko(uutislohko);
                sisalto.Children.Add(uutislohkoNakyma);
            }

            // Jäsenkortti: kuvan koko seuraa näytön leveyttä, ja korttibuilderit mitoittavat tekstit kuvan leveydestä.
            int naytonLeveys = UiUtils.GetScreenWidth();
            // A screen width of 0 or less falls back to 360. For example, width 400 with 10 units
            // of padding on each side gives a 380-wide card image, which LuoKortinKuva makes 380 ×
            // 0.63 = 239.4 high.
            double kortinLeveys = (naytonLeveys > 0 ? naytonLeveys : 360) - tyyli.JasenkortinPadding.HorizontalThickness;
            imgJasenkortti = LuoKortinKuva(Asetukset.KuvaJasenkortti, kortinLeveys);
            // Without its own back image, the back side reuses the front image, so a barcode
            // placed on the back still has a card behind it.
            imgJasenkorttiTaka = LuoKortinKuva(Asetukset.KuvaJasenkorttiTakapuoli ?? Asetukset.KuvaJasenkortti, kortinLeveys);
            containerEtu = new RelativeLayout { HorizontalOptions = LayoutOptions.Center };
            containerEtu.Children.Add(imgJasenkortti, Constraint.Constant(0), Constraint.Constant(0));
            // The back starts hidden; KaannaKortti swaps the two containers' visibility.
            containerTaka = new RelativeLayout { HorizontalOptions = LayoutOptions.Center, IsVisible = false };
            containerTaka.Children.Add(imgJasenkorttiTaka, Constraint.Constant(0), Constraint.Constant(0));

            // Both containers go into the same grid cell, so only the visible one is seen.
            jasenkortti = new Grid { BackgroundColor = tyyli.JasenkortinTaustavari, Padding = tyyli.JasenkortinPadding };
            jasenkortti.Children.Add(containerEtu);
            jasenkortti.Children.Add(containerTaka);
            // Napautus kääntää kortin, kun kortilla on takapuoli (oma kuva tai viivakoodi takana).
            if (OnkoKortillaTakapuoli)
            {
                var kaanna = new TapGestureRecognizer();
                kaanna.Tapped += (s, e) => KaannaKortti();
                jasenkortti.GestureRecognizers.Add(kaanna);
            }
            sisalto.Children.Add(jasenkortti);

            paavalikko = new StackLayoutList { Spacing = tyyli.MainMenuItemSpacing, ItemTemplate = new DataTemplate(LuoValikonRivi) };
            // Tapped on asetettava ennen ItemsSourcea, jotta riveihin tulee napautuksen tunnistin.
            paavalikko.Tapped += async (s, e) => await AvaaValikonKohta(e.Item as MainMenuItem);
            // The same MainMenuItems collection is later handed to HuomioManager in OnAppearing.
            paavalikko.ItemsSource = viewModel.MainMenuItems;
            sisalto.Children.Add(paavalikko);

            var scrollView = new ScrollView { Content = sisalto };
            // Without a background image, the scroll view is the whole content. Otherwise the
            // image and the scroll view share one grid cell, and the image is drawn behind because
            // it is added first.
            if (string.IsNullOrEmpty(Asetukset.Taustakuva))
            {
                Content = scrollView;
            }
            else
            {
                var taustakuva = new Image { Source = Asetukset.Taustakuva, Aspect = tyyli.EtusivunTaustakuvaAspect, Margin = tyyli.EtusivunTaustakuvaMargin };
                Content = new Grid { Children = { taustakuva, scrollView } };
            }
        }

        /// <summary>
        /// Sivun näkymämalli; brändi palauttaa oman EtusivuViewModelin aliluokkansa.
        /// </summary>
        protected virtual EtusivuViewModel CreatePageViewModel(KiltaAuthenticationManager authManager, TahoViewModel tahoViewModel)
        {
            // The constructor binds to the returned object and reads its MainMenuItems, so an
            // override must not return null.
            return new EtusivuViewModel(authManager, tahoViewModel);
        }

        /// <summary>
        /// Jäsenkortin tiedot kirjautuneen jäsenen tiedoista.
        /// </summary>
        protected virtual TahoViewModel CreateViewModel(Taho userData, AsetuksetBase asetukset)
        {
            // Built from the logged-in user's data and the settings; the page view model receives
            // this object.
            return new TahoViewModel(userData, asetukset);
        }

        /// <summary>
        /// Lisää korttikuvien päälle kortin tekstit: etupuolelle JasenkortinTeksti ja takapuolelle
        /// JasenkortinTekstiTaakse (sidottu sivun näkymämallin TahoViewModeliin).
        /// </summary>
        protected virtual void MuodostaJasenkortti(RelativeLayout containerEtu, RelativeLayout containerTaka, Image image, Image imageTaka)
        {
            // Font size and label width scale with the card image. For example, a 380-wide image
            // gives a font of 19 and a label 342 wide.
            var lblEtu = new Label { FontSize = image.WidthRequest / 20, TextColor = Asetukset.Tyyli.KortinTekstiVari, WidthRequest = image.WidthRequest * 0.9 };
            // The path goes through TahoViewModel because the label inherits the page's binding
            // context, which is the page view model.
            lblEtu.SetBinding(Label.TextProperty, "TahoViewModel.JasenkortinTeksti");
            Jasenkorttibuilder.LisaaElementti(containerEtu, image, lblEtu, 0.05, 0.4);

            var lblTaka = new Label { FontSize = imageTaka.WidthRequest / 20, TextColor = Asetukset.Tyyli.KortinTekstiVari, WidthRequest = imageTaka.WidthRequest * 0.9 };
            lblTaka.SetBinding(Label.TextProperty, "TahoViewModel.JasenkortinTekstiTaakse");
            Jasenkorttibuilder.LisaaElementti(containerTaka, imageTaka, lblTaka, 0.05, 0.1);
        }

        /// <summary>
        /// async void; the steps run in order, and the page is already shown while the awaited
        /// calls run.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (!CheckAuthentication())
            {
                // Access is refused before anything is built or fetched.
                DenyAccess();
                return;
            }

            if (!ContentCreated)
            {
                // The card texts and barcode are added only here, so returning to the page never
                // stacks a second set of labels on the card. Doing this in OnAppearing rather than
                // in the constructor means an overridden MuodostaJasenkortti runs on a fully
                // constructed page.
                ContentCreated = true;
                MuodostaJasenkortti(containerEtu, containerTaka, imgJasenkortti, imgJasenkorttiTaka);
                LisaaViivakoodi();
            }
            else if (NetworkHelper.IsConnectionAvailable())
            {
                // Palattaessa etusivulle kortin tiedot päivitetään palvelimelta (esim. jäsentietojen muokkauksen jälkeen).
                await viewModel.TahoViewModel.ReloadUserData();
                // Checked again because reloading the user data can change the authentication
                // state.
                if (!CheckAuthentication())
                {
                    DenyAccess();
                    return;
                }
            }

            if (Asetukset.HuomiotKaytossa)
            {
                // HuomioManager gets the same MainMenuItems collection that the menu rows are
                // bound to.
                await new HuomioManager(viewModel.MainMenuItems).HaeHuomiotVerkosta();
            }

            if (uutislohko != null)
            {
                await uutislohko.LataaUutislohkonUutiset(Asetukset.RSSFeedUrl);
                // The strip starts hidden in LuoUutislohko. It becomes visible only after news has
                // loaded and the first headline is non-empty.
                uutislohkoNakyma.IsVisible = !string.IsNullOrEmpty(uutislohko.Uutinen1);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Stops the news view model's timer when the page is hidden; the null check covers
            // pages without a news strip.
            uutislohko?.StopTimer();
        }

        /// <summary>
        /// Takaisin-painike sulkee sovelluksen eikä palaa kirjautumissivulle.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DependencyService.Get<IProcessManager>().CloseApp();
            // Returning true tells Xamarin.Forms that the back press was handled, so no page is
            // popped.
            return true;
        }

        /// <summary>
        /// True when a separate back image is set, or when the barcode is enabled and placed on the
        /// back. Only then is the tap-to-flip gesture added.
        /// </summary>
        private bool OnkoKortillaTakapuoli =>
            !string.IsNullOrEmpty(Asetukset.KuvaJasenkorttiTakapuoli) || (Asetukset.ViivakoodiKaytossa && Asetukset.ViivakoodiKortinTakana);

        private void KaannaKortti()
        {
            // The order matters: the back first takes the front's current visibility, then the
            // front takes the opposite. For example, front shown and back hidden becomes back
            // shown and front hidden, so one side stays visible after every tap.
            containerTaka.IsVisible = containerEtu.IsVisible;
            containerEtu.IsVisible = !containerTaka.IsVisible;
        }

        /// <summary>
        /// Viivakoodi jäsennumerosta kortin etu- tai takapuolelle asetusten mukaan.
        /// </summary>
        private void LisaaViivakoodi()
        {
            if (!Asetukset.ViivakoodiKaytossa)
            {
                return;
            }

            var viivakoodi = new Label
            {
                TextColor = Asetukset.Tyyli.KortinTekstiVari,
                LineBreakMode = LineBreakMode.NoWrap,
                Margin = new Thickness(0, Asetukset.Tyyli.ViivakoodinKorkeus, 0, 0)
            };
            // Both the barcode text and its font size come from TahoViewModel, and NoWrap keeps
            // the barcode on a single line.
            viivakoodi.SetBinding(Label.TextProperty, "TahoViewModel.Viivakoodi");
            viivakoodi.SetBinding(Label.FontSizeProperty, "TahoViewModel.ViivakoodiFontSize");

            // With the barcode on the back, OnkoKortillaTakapuoli is true even without a back
            // image, so the card can still be flipped to reach it.
            if (Asetukset.ViivakoodiKortinTakana)
            {
                Jasenkorttibuilder.LisaaElementti(containerTaka, imgJasenkorttiTaka, viivakoodi, 0.1, 0.5);
            }
            else
            {
                Jasenkorttibuilder.LisaaElementti(containerEtu, imgJasenkortti, viivakoodi, 0.1, 0.7);
            }
        }

        private static Image LuoKortinKuva(string kuva, double leveys)
        {
            // Height is fixed from the width through KortinKuvasuhde, so 300 wide gives 189 high.
            // AspectFit keeps the picture's own proportions inside that box.
            var image = new Image { Aspect = Aspect.AspectFit, WidthRequest = leveys, HeightRequest = leveys * KortinKuvasuhde };
            // A null or empty name leaves Source unset, so the image keeps its size but shows
            // nothing.
            if (!string.IsNullOrEmpty(kuva))
            {
                image.Source = kuva;
            }
            return image;
        }

        private StackLayout LuoUutislohko(UutislohkoViewModel lohko)
        {
            var tyyli = Asetukset.Tyyli;
            var kuvake = new Label { Style = Styles.IconStyle, TextColor = tyyli.NewsMenuIkoniVari, Text = Asetukset.Tekstit.IconEtusivuUutiset, VerticalOptions = LayoutOptions.Center };
            var uutinen1 = new Label { TextColor = tyyli.NewsMenuTekstivari, LineBreakMode = LineBreakMode.TailTruncation };
            uutinen1.SetBinding(Label.TextProperty, nameof(UutislohkoViewModel.Uutinen1));
            var uutinen2 = new Label { TextColor = tyyli.NewsMenuTekstivari, LineBreakMode = LineBreakMode.TailTruncation };
            uutinen2.SetBinding(Label.TextProperty, nameof(UutislohkoViewModel.Uutinen2));

            var nakyma = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = tyyli.NewsMenuTaustavari.MultiplyAlpha(tyyli.NewsMenuTaustavariLapinakyvyys),
                Padding = new Thickness(10, 5),
                BindingContext = lohko,
                IsVisible = false,
                Children = { kuvake, new StackLayout { Spacing = 0, HorizontalOptions = LayoutOptions.FillAndExpand, Children = { uutinen1, uutinen2 } } }
            };
            var napautus = new TapGestureRecognizer();
            // The tap gesture runs NewsTapCommand from the strip's binding context.
            napautus.SetBinding(TapGestureRecognizer.CommandProperty, nameof(UutislohkoViewModel.NewsTapCommand));
            nakyma.GestureRecognizers.Add(napautus);
            return nakyma;
        }

        /// <summary>
        /// Päävalikon rivi: kuvake, otsikko (ja sen perään mahdollinen kuvake), kuvaus ja ilmoitus.
        /// </summary>
        private View LuoValikonRivi()
        {
            var tyyli = Asetukset.Tyyli;
            var kuvake = new Label { Style = Styles.IconStyle, WidthRequest = 40, HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.Center };
            kuvake.SetBinding(Label.TextProperty, nameof(MainMenuItem.Kuvake));

            var otsikko = new Label();
            otsikko.SetBinding(Label.TextProperty, nameof(MainMenuItem.Otsikko));
            // Each item supplies its own header style through MainMenuItemStyle.
            otsikko.SetBinding(StyleProperty, nameof(MainMenuItem.MainMenuItemStyle));
            var otsikkoIcon = new Label { Style = Styles.IconStyle, FontSize = 12, TextColor = tyyli.MainMenuHeaderTekstivari, VerticalOptions = LayoutOptions.Center };
            otsikkoIcon.SetBinding(Label.TextProperty, nameof(MainMenuItem.OtsikkoIcon));

            // The description size scales with FontinKokokerroin; for example, a factor of 1.2
            // gives 13 × 1.2 = 15.6.
            var kuvaus = new Label { TextColor = tyyli.MainMenuTekstivari, FontSize = 13 * tyyli.FontinKokokerroin };
            kuvaus.SetBinding(Label.TextProperty, nameof(MainMenuItem.Kuvaus));

            var ilmoitus = new Label { TextColor = tyyli.HuomioVari, FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center };
            // Placed at the row's right end; an empty Notification leaves that end blank.
            ilmoitus.SetBinding(Label.TextProperty, nameof(MainMenuItem.Notification));

            var tekstit = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { otsikko, otsikkoIcon } },
                    kuvaus
                }
            };

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = tyyli.MainMenuTaustavari.MultiplyAlpha(tyyli.MainMenuTaustavariLapinakyvyys),
                Padding = tyyli.EtusivunMainMenuItemeidenPadding,
                Margin = tyyli.MainMenuThickness,
                Children = { kuvake, tekstit, ilmoitus }
            };
        }

        /// <summary>
        /// Valikon rivi vie sivulle, suorittaa toimintonsa tai avaa osoitteensa.
        /// </summary>
        private async Task AvaaValikonKohta(MainMenuItem item)
        {
            // Estää saman sivun avaamisen kahdesti nopeilla peräkkäisillä napautuksilla.
            if (item == null || navigointiKaynnissa)
            {
                return;
            }

            // Set before the first await, so a tap that arrives while PushAsync is still running
            // is ignored.
            navigointiKaynnissa = true;
            // The finally block clears the flag even if the navigation, the action or opening the
            // address throws, so the menu does not stay blocked.
            try
            {
                // Checked in this order, so an item with a page function never runs its Action or
                // opens its URL. An item with none of the three does nothing.
                if (item.GetNavigationPageFunction != null)
                {
                    await Navigation.PushAsync(item.GetNavigationPageFunction());
                }
                else if (item.Action != null)
                {
                    // The action runs synchronously, so the flag guards it only for the duration
                    // of this call.
                    item.Action();
                }
                else if (!string.IsNullOrEmpty(item.NavigateUrl))
                {
                    await UiUtils.OpenUriAsync(item.NavigateUrl);
                }
            }
            finally
            {
                navigointiKaynnissa = false;
            }
        }
    }
}
