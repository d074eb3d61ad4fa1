using KiltaMobiili.ViewModels;
using KiltaMobiili.Views;
using KiltaMobiili.Views.AdvancedLogin;
using System.Linq;
using Xamarin.Forms;
using KiltaMobiili.Asetukset;

namespace KiltaMobiili.AppComponents
{
    /// <summary>
    /// Every getter builds a new page on each call. Most getters are virtual so that a subclass can
    /// swap in its own pages.
    /// </summary>
    public class PageManager
    {
        /// <summary>
        /// Convenience method for getting the current Settings implementation
        /// </summary>
        public AsetuksetBase Asetukset
        {
            // Looked up again on every access, never cached here.
            get
            {
                return AsetuksetBase.HaeAsetukset();
            }
        }
        
        /// <summary>
        /// Navigates to Messages -page
        /// </summary>
        public void GoToMessages()
        {
            // Does nothing while no user is signed in.
            if (KiltaAppContext.Current.KiltaAuthenticationManager.UserIsAuthenticated)
            {
                var nav = Application.Current.MainPage.Navigation;
                // Skips the push when the messages page is already on top, so repeated calls do
                // not stack copies of it.
                if (!(nav.NavigationStack.Last() is Viestit))
                {
                    nav.PushAsync(GetMessagesPage());
                }
            }
        }

        /// <summary>
        /// Returns the, for the moment, default edut page
        /// </summary>
        /// <returns></returns>
        public virtual Page GetBenefitsPage()
        {
            // The setting chooses between JasenetuKategoriat and EdutJaAlennuksetMain. The flags
            // in the second branch match those used by GetBenefitsPageYhdistykset.
            return Asetukset.JasenetujenKategoriatListaNakymana
                ? (Page) new JasenetuKategoriat(false, true)
                : new EdutJaAlennuksetMain(false, true, false);
        }

        /// <summary>
        /// Returns the edut page only valtakunnalliset
        /// </summary>
        /// <returns></returns>
        public virtual Page GetBenefitsPageValtakunnalliset()
        {
            // Unlike GetBenefitsPage, this builds JasenetuKategoriat with its parameterless
            // constructor, and the main page with only the first flag set.
            return Asetukset.JasenetujenKategoriatListaNakymana
                ? (Page) new JasenetuKategoriat()
                : new EdutJaAlennuksetMain(true, false, false);
        }

        public virtual Page GetBenefitsPageYhdistykset()
        {
            return new EdutJaAlennuksetMain(false, true, false);
        }

        /// <summary>
        /// The tab value is passed to the page as given, with the same flags as the
        /// valtakunnalliset page.
        /// </summary>
        public virtual Page GetBenefitsPageSpecific(string tab)
        {
            return new EdutJaAlennuksetMain(true, false, false, tab);
        }

        /// <summary>
        /// Sets both of the first two flags, unlike the other benefit getters.
        /// </summary>
        public virtual Page GetBenefitsPageMolemmat()
        {
            return new EdutJaAlennuksetMain(true, true, false);
        }

        /// <summary>
        /// Returns the page for choosing benefits
        /// </summary>
        /// <returns></returns>
        public Page GetBenefitsPageValinta()
        {
            return new EdutJaAlennuksetValinta();
        }

        /// <summary>
        /// Returns the page that displays all benefits in a list
        /// </summary>
        /// <returns></returns>
        public Page GetBenefitsAll()
        {
            return new EdutKaikkiListana();
        }

        /// <summary>
        /// Returns the contact information page
        /// </summary>
        /// <returns></returns>
        public virtual Page GetContactInfoPage()
        {
            return new Yhteystiedot();
        }

        /// <summary>
        /// Returns the feedback page
        /// </summary>
        /// <returns></returns>
        public virtual Page GetFeedbackPage(PalautelomakeViewModel viewModel)
        {
            return new Palautelomake(viewModel);
        }

        /// <summary>
        /// Returns the front page
        /// </summary>
        /// <returns></returns>
        public virtual Page GetFrontPage()
        {
            return new Etusivu();
        }

        /// <summary>
        /// Kiltakortti page
        /// </summary>
        /// <returns></returns>
        public virtual Page GetCardPage()
        {
            return new Jasenkortti();
        }

        /// <summary>
        /// Returns the login page
        /// </summary>
        public virtual Page GetLoginPage()
        {
            return new Login(false);
        }

        public virtual Page GetAdvancedLoginPage()
        {
            return new LoginKirjautuminen();
        }

        /// <summary>
        /// This overload builds the page from stored kirjautumistiedot. The next one builds it from
        /// an auth manager and a network helper.
        /// </summary>
        public virtual Page GetAdvancedLoginKirjauduAiemmallaKoodilla(BLL.Kirjautumistiedot kirjautumistiedot)
        {
            return new LoginKirjauduAikaisemmallaKoodilla(kirjautumistiedot);
        }

        public virtual Page GetAdvancedLoginKirjauduAiemmallaKoodilla(KiltaAuthenticationManager authManager, NetworkHelper networkHelper)
        {
            return new LoginKirjauduAikaisemmallaKoodilla(authManager, networkHelper);
        }

        public virtual Page GetAdvancedLoginSyotaKoodi(BLL.Kirjautumistiedot kirjautumistiedot)
        {
            return new LoginSyotakoodi(kirjautumistiedot);
        }

        /// <summary>
        /// Passes the raw entered values together with the auth manager, instead of a
        /// Kirjautumistiedot object.
        /// </summary>
        public virtual Page GetAdvancedLoginSyotaKoodi(string jasennumero, string email, string puhelinnumero, KiltaAuthenticationManager authManager)
        {
            return new LoginSyotakoodi(jasennumero, email, puhelinnumero, authManager);
        }

        /// <summary>
        /// Page showed when application has been blocked from the server
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual Page GetApplicationBlockedPage(ServerNotificationData data)
        {
            return new ApplicationBlockedPage(data);
        }

        /// <summary>
        /// Returns the member information edit page
        /// </summary>
        public virtual Page GetMemberInfoEditPage(TahoViewModel viewModel, BLL.Taho t = null)
        {
            return new JasentiedotEdit(viewModel);
        }

        /// <summary>
        /// Returns the member information page
        /// </summary>
        public virtual Page GetMemberInfoPage(TahoViewModel viewModel)
        {
            return new Jasentiedot(viewModel);
        }

        /// <summary>
        /// Returns the messages page
        /// </summary>
        public virtual Page GetMessagesPage()
        {
            return new Viestit();
        }

        /// <summary>
        /// Returns the news and events page 
        /// </summary>
        public virtual Page GetNewsAndEventsPage()
        {
            return new UutisetJaTapahtumat();
        }

        /// <summary>
        /// Returns the news and events page 
        /// </summary>
        public virtual Page GetNewsAndEventsPage(RSSPageViewModel rssViewModel)
        {
            return new UutisetJaTapahtumat(rssViewModel);
        }

        /// <summary>
        /// Returns the event information page 
        /// </summary>
        public virtual Page GetEventInfoPage(BLL.Tapahtuma tapahtuma)
        {
            return new Tapahtumatiedot(tapahtuma);
        }

        /// <summary>
        /// Returns the events page
        /// </summary>
        public virtual Page GetEventsPage()
        {
            return new Tapahtumat();
        }

        /// <summary>
        /// Returns the news page
        /// </summary>
        public virtual Page GetNewsPage()
        {
            return new UutisetTabbed();
        }

        /// <summary>
        /// Returns the membership fees page
        /// </summary>
        public virtual Page GetMembershipFeesPage()
        {
            return new Views.Jasenmaksut.JasenmaksutUusi();
        }

        public virtual Page GetJasenmaksulaskuriPage()
        {
            return new Views.Jasenmaksut.Jasenmaksulaskuri();
        }

        public virtual Page GetJasenmaksuvapautusPage()
        {
            return new Views.Jasenmaksut.Jasenmaksuvapautukset();
        }

        /// <summary>
        /// Returns the membership cards page
        /// </summary>
        /// <returns></returns>
        public virtual Page GetMembershipCardsPage(TahoViewModel viewModel)
        {
            return new JasenyhdistysKortit(viewModel);
        }

        public virtual Page GetYhdistystiedotPage(TahoViewModel viewModel)
        {
            return new Yhdistystiedot(viewModel);
        }

        /// <summary>
        /// Returns the own information page
        /// </summary>
        /// <returns></returns>
        public virtual Page GetOmatTiedotPage(TahoViewModel viewModel)
        {
            return new OmatTiedot(viewModel);
        }

        /// <summary>
        /// Returns the responsibilities page
        /// </summary>
        public virtual Page GetLuottamustoimetPage()
        {
            return new Luottamustoimet();
        }

        /// <summary>
        /// Returns the medal page
        /// </summary>
        public virtual Page GetAnsiomerkitPage()
        {
            return new Ansiomerkit();
        }

        /// <summary>
        /// Returns the "links" page
        /// </summary>
        public virtual Page GetLinkitPage()
        {
            return new LinkitLista();
        }

        /// <summary>
        /// Returns the Under construction page
        /// </summary>
        public virtual Page GetUnderConstructionPage()
        {
            return new UnderConstruction();
        }

        /// <summary>
        /// Returns the OrderSurvey Or Message page
        /// </summary>
        public virtual Page GetOrderSurveyPage()
        {
            return new TilaaKyselyTaiViesti();
        }

        /// <summary>
        /// Returns the "materiaalit" page
        /// </summary>
        public virtual Page GetMaterialPage()
        {
            return new Materiaalit(null);
        }
    }
}
