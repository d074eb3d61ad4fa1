/*
 * Builds the front page's main menu and creates the membership form link for sharing or opening.
 * The menu is built on the first read of MainMenuItems by the virtual GetMainMenuItems. That
 * method reads the current settings and adds rows in the order they are shown. Subclasses can
 * replace the whole list, or only the recommend and add-member rows. Each row carries either a
 * page factory, called when the row is opened, or an async action. The recommend-share and
 * add-member actions both pass the form URL through LuoLiittymisLinkki, which appends the
 * logged-in member's identifier from the authentication manager.
 */
using System;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Views;
using Xamarin.Essentials;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// Etusivun näkymämalli: jäsenkortin tiedot (TahoViewModel) ja päävalikon rivit. Rivit
    /// muodostetaan asetuksista; brändit muuttavat valikkoa ylikirjoittamalla GetMainMenuItems-,
    /// SuositteleJasenyyttaItem- ja LisaaUusiJasenItem-metodit.
    /// </summary>
    public class EtusivuViewModel : ViewModelBase
    {
        /// <summary>
        /// Read only by LuoLiittymisLinkki, and only through null-conditional access. If it is
        /// null, links are produced without the recommender parameter.
        /// </summary>
        protected readonly KiltaAuthenticationManager authManager;
        /// <summary>
        /// Stays null until MainMenuItems is first read. After that the same collection is
        /// returned, so a later change to the settings does not rebuild the menu.
        /// </summary>
        private TrulyObservableCollection<MainMenuItem> mainMenuItems;

        /// <summary>
        /// The TahoViewModel given here is the one handed to the member info page when that row is
        /// opened.
        /// </summary>
        public EtusivuViewModel(KiltaAuthenticationManager authManager, TahoViewModel tahoViewModel)
        {
            this.authManager = authManager;
            TahoViewModel = tahoViewModel;
        }

        /// <summary>
        /// Kirjautuneen jäsenen tiedot; jäsenkortin teksti sidotaan polulla "TahoViewModel.JasenkortinTeksti".
        /// </summary>
        public TahoViewModel TahoViewModel { get; }

        /// <summary>
        /// Päävalikon rivit. Muodostetaan ensimmäisellä lukukerralla; huomiot lisätään samaan kokoelmaan.
        /// </summary>
        public TrulyObservableCollection<MainMenuItem> MainMenuItems => mainMenuItems ?? (mainMenuItems = GetMainMenuItems());

        /// <summary>
        /// Muodostaa päävalikon asetuksissa käyttöön otetuista osioista. Kukin rivi vie sivulle
        /// (PageManager), suorittaa toiminnon tai avaa osoitteen.
        /// </summary>
        protected virtual TrulyObservableCollection<MainMenuItem> GetMainMenuItems()
        {
            var tekstit = Asetukset.Tekstit;
            // PageManager is read once here. The method-group and lambda delegates below keep this
            // instance, so every row opens its page through the manager that was current when the
            // menu was built.
            var pageManager = Asetukset.PageManager;
            var items = new TrulyObservableCollection<MainMenuItem>();

            // The member info row is always first. Its lambda creates the page only when invoked,
            // using the TahoViewModel passed to the constructor.
            items.Add(new MainMenuItem
            {
                Otsikko = tekstit.OtsikkoEtusivuOmatTiedot,
                Kuvaus = tekstit.KuvausEtusivuOmatTiedot,
                Kuvake = tekstit.IconEtusivuOmatTiedot,
                GetNavigationPageFunction = () => pageManager.GetMemberInfoPage(TahoViewModel),
                ItemIdentifier = AppSection.MembershipInfo.ToString()
            });

            // At most one benefits row comes from this switch, chosen by KaytossaOlevatEdut. None
            // is added when benefits are turned off.
            if (Asetukset.EdutJaAlennuksetKaytossa)
            {
                switch (Asetukset.KaytossaOlevatEdut)
                {
                    case KaytossaOlevatEdut.LiitonEdut:
                        items.Add(new MainMenuItem
                        {
                            Otsikko = tekstit.OtsikkoEtusivuLiitonEdut,
                            Kuvaus = tekstit.KuvausEtusivuLiitonEdut,
                            Kuvake = tekstit.IconEtusivuLiitonEdut,
                            GetNavigationPageFunction = pageManager.GetBenefitsPageValtakunnalliset,
                            ItemIdentifier = AppSection.Benefits.ToString()
                        });
                        break;
                    // For the regional setting, EdutJaAlennuksetMain is created directly with the
                    // same three flags used for the title. This row uses the Discounts identifier
                    // instead of Benefits.
                    case KaytossaOlevatEdut.Alueelliset:
                        items.Add(new MainMenuItem
                        {
                            Otsikko = tekstit.GetPageTitleJasenedut(false, false, true),
                            Kuvaus = tekstit.KuvausEtusivuKaikkiEdut,
                            Kuvake = tekstit.IconEtusivuKaikkiEdut,
                            GetNavigationPageFunction = () => new EdutJaAlennuksetMain(false, false, true),
                            ItemIdentifier = AppSection.Discounts.ToString()
                        });
                        break;
                    // Any value other than the two cases above gets the Molemmat benefits page and
                    // the texts for all benefits.
                    default:
                        items.Add(new MainMenuItem
                        {
                            Otsikko = tekstit.OtsikkoEtusivuKaikkiEdut,
                            Kuvaus = tekstit.KuvausEtusivuKaikkiEdut,
                            Kuvake = tekstit.IconEtusivuKaikkiEdut,
                            GetNavigationPageFunction = pageManager.GetBenefitsPageMolemmat,
                            ItemIdentifier = AppSection.Benefits.ToString()
                        });
                        break;
                }
            }

            // Checked separately from the benefits switch, so the association benefits row can
            // appear with or without the other benefits row.
            if (Asetukset.YhdistyskohtaisetEdutPaavalikossa)
            {
                items.Add(new MainMenuItem
                {
                    Otsikko = tekstit.OtsikkoEtusivuYhdistyksenEdut,
                    Kuvaus = tekstit.KuvausEtusivuYhdistyksenEdut,
                    Kuvake = tekstit.IconEtusivuYhdistyksenEdut,
                    GetNavigationPageFunction = pageManager.GetBenefitsPageYhdistykset,
                    ItemIdentifier = AppSection.AssociationBenefits.ToString()
                });
            }

            // The news and events row and the contact info row are always added. Optional rows
            // keep their fixed positions around them.
            items.Add(new MainMenuItem
            {
                Otsikko = tekstit.OtsikkoEtusivuUutisetJaTapahtumat,
                Kuvaus = tekstit.KuvausEtusivuUutisetJaTapahtumat,
                Kuvake = tekstit.IconEtusivuUutisetJaTapahtumat,
                GetNavigationPageFunction = pageManager.GetNewsAndEventsPage,
                ItemIdentifier = AppSection.NewsAndEvents.ToString()
            });

            // The membership fee row depends only on NaytetaanKayttajanJasenmaksut.
            if (Asetukset.NaytetaanKayttajanJasenmaksut)
            {
                items.Add(new MainMenuItem
                {
                    Otsikko = tekstit.OtsikkoEtusivuJasenmaksut,
                    Kuvaus = tekstit.KuvausEtusivuJasenmaksut,
                    Kuvake = tekstit.IconEtusivuJasenmaksu,
                    GetNavigationPageFunction = pageManager.GetMembershipFeesPage,
                    ItemIdentifier = AppSection.MembershipFee.ToString()
                });
            }

            if (Asetukset.ViestitKaytossa)
            {
                items.Add(new MainMenuItem
                {
                    Otsikko = tekstit.OtsikkoEtusivuViestit,
                    Kuvaus = tekstit.KuvausEtusivuViestit,
                    Kuvake = tekstit.IconEtusivuViestit,
                    GetNavigationPageFunction = pageManager.GetMessagesPage,
                    ItemIdentifier = AppSection.Messages.ToString()
                });
            }

            items.Add(new MainMenuItem
            {
                Otsikko = tekstit.OtsikkoEtusivutYhteystiedot,
                Kuvaus = tekstit.KuvausEtusivuYhteystiedot,
                Kuvake = tekstit.IconEtusivuYhteystiedot,
                GetNavigationPageFunction = pageManager.GetContactInfoPage,
                ItemIdentifier = AppSection.ContactInfo.ToString()
            });

            if (Asetukset.KyselyjenTilausKaytossa)
            {
                items.Add(new MainMenuItem
                {
                    Otsikko = tekstit.OtsikkoEtusivKyselyjenTilaus,
                    Kuvaus = tekstit.KuvausEtusivuKyselyjenTilaus,
                    Kuvake = tekstit.IconEtusivuKyselyjenTilaus,
                    GetNavigationPageFunction = pageManager.GetOrderSurveyPage,
                    ItemIdentifier = AppSection.OrderSurvey.ToString()
                });
            }

            // Sharing rows have no page factory. Their action opens the platform share dialog
            // instead of navigating.
            if (Asetukset.JaaSovellusKaytossa)
            {
                items.Add(new MainMenuItem
                {
                    Otsikko = tekstit.OtsikkoEtusivuJaaSovellus,
                    Kuvaus = tekstit.KuvausEtusivuJaaSovellus,
                    Kuvake = tekstit.IconEtusivuJaaSovellus,
                    Action = async () => await ShareJaaSovellus(),
                    ItemIdentifier = AppSection.ShareApp.ToString()
                });
            }

            // These two rows come from virtual methods and are always added last, recommend before
            // add-member.
            if (Asetukset.SuositteleJasenyyttaKaytossa)
            {
                items.Add(SuositteleJasenyyttaItem());
            }

            if (Asetukset.LiitaUusiJasenKaytossa)
            {
                items.Add(LisaaUusiJasenItem());
            }

            return items;
        }

        /// <summary>
        /// "Suosittele jäsenyyttä": jakaa liittymislomakkeen linkin, jossa suosittelija on mukana.
        /// </summary>
        protected virtual MainMenuItem SuositteleJasenyyttaItem()
        {
            return new MainMenuItem
            {
                Otsikko = Asetukset.Tekstit.OtsikkoEtusivuSuositteleJasenyytta,
                Kuvaus = Asetukset.Tekstit.KuvausEtusivuSuositteleJasenyytta,
                Kuvake = Asetukset.Tekstit.IconEtusivuSuositteleJasenyytta,
                Action = async () => await ShareSuositteleJasenyytta(),
                ItemIdentifier = AppSection.SuositteleJasenyytta.ToString()
            };
        }

        /// <summary>
        /// "Liitä jäsen": avaa liittymislomakkeen selaimeen, jotta jäsen voi täyttää sen uuden jäsenen puolesta.
        /// </summary>
        protected virtual MainMenuItem LisaaUusiJasenItem()
        {
            // The add-member row puts a space and then the external-link icon text in OtsikkoIcon.
            // Its action opens the form URL with the recommender parameter added.
            return new MainMenuItem
            {
                Otsikko = Asetukset.Tekstit.OtsikkoEtusivuLiitaJasen,
                OtsikkoIcon = " " + Asetukset.Tekstit.IconUlkoinenLinkki,
                Kuvaus = Asetukset.Tekstit.KuvausEtusivuLiitaJasen,
                Kuvake = Asetukset.Tekstit.IconEtusivuLiitaJasen,
                Action = async () => await LiitaJasen(Asetukset.LiittymislomakeUrlSuosittelja),
                ItemIdentifier = AppSection.LisaaUusiJasen.ToString()
            };
        }

        /// <summary>
        /// Jakaa linkin sovellukseen (sovelluskauppojen yhteinen osoite).
        /// </summary>
        protected async Task ShareJaaSovellus()
        {
            // Shares the store URL from the settings through Xamarin.Essentials. Unlike the form
            // link, this URL gets no member identifier.
            await Share.RequestAsync(new ShareTextRequest
            {
                Uri = Asetukset.AbstractedStoreUrl,
                Text = Asetukset.Tekstit.ShareEtusivuJaaSovellusTeksti,
                Title = Asetukset.Tekstit.ShareEtusivuJaaSovellusOtsikko
            });
        }

        /// <summary>
        /// Jakaa liittymislomakkeen linkin suositteluviestin kanssa.
        /// </summary>
        protected async Task ShareSuositteleJasenyytta()
        {
            // Uses the same form URL setting as LisaaUusiJasenItem, so the shared link and the
            // opened link carry the same recommender parameter.
            await Share.RequestAsync(new ShareTextRequest
            {
                Uri = LuoLiittymisLinkki(Asetukset.LiittymislomakeUrlSuosittelja),
                Text = Asetukset.Tekstit.ShareEtusivuSuositteleJasenyysTeksti,
                Title = Asetukset.Tekstit.ShareEtusivuSuositteleJasenyysOtsikko
            });
        }

        /// <summary>
        /// Liittymislomakkeen osoite, johon on lisätty suosittelijan (kirjautuneen jäsenen) jäsennumero.
        /// </summary>
        protected string LuoLiittymisLinkki(string url)
        {
            // If the manager, the user data or the identifier is missing, the result is null. The
            // next check treats null the same as an empty identifier.
            var jasentunniste = authManager?.UserData?.Jasentunniste;
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(jasentunniste))
            {
                // Without a URL or an identifier the input is returned unchanged, so a null URL
                // stays null.
                return url;
            }
            // Uses "&" if the URL already has a query and "?" if not, and escapes the identifier.
            // For example, "lomake?kieli=fi" with identifier "A 1" becomes
            // "lomake?kieli=fi&suosittelija=A%201".
            return url + (url.Contains("?") ? "&" : "?") + "suosittelija=" + Uri.EscapeDataString(jasentunniste);
        }

        /// <summary>
        /// Avaa liittymislomakkeen selaimeen suosittelijan tiedoin.
        /// </summary>
        protected async Task LiitaJasen(string url)
        {
            // The browser opens exactly the link that the recommendation share would produce for
            // the same URL.
            await UiUtils.OpenUriAsync(LuoLiittymisLinkki(url));
        }
    }
}
