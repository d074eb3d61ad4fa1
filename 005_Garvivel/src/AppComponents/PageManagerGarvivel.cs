/*
 * Supplies this app's pages to the shared PageManager. The overrides return the Garvivel login,
 * front page, member info and membership card views, and the news-and-events page reuses the
 * shared Tapahtumat view. Two extra methods that are not overrides build the registration and
 * login-code pages for a given MobiilikorttiKayttaja.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.ViewModels;
using Garvivel.BLL;
using Garvivel.Views;
using Xamarin.Forms;

namespace Garvivel.AppComponents
{
    public class PageManagerGarvivel : PageManager
    {
        public Page GetRegistrationPage(MobiilikorttiKayttaja kayttaja)
        {
            return new RegisterGarvivel(kayttaja);
        }

        public override Page GetLoginPage()
        {
            return new LoginGarvivel();
        }

        public override Page GetFrontPage()
        {
            return new EtusivuGarvivel();
        }

        public override Page GetMemberInfoPage(TahoViewModel viewModel)
        {
            return new JasentiedotGarvivel(viewModel);
        }

        /// <summary>
        /// Builds the code-entry page for a user who is registering or logging in with an SMS code.
        /// </summary>
        public Page GetEnterPasscodePage(MobiilikorttiKayttaja kayttaja)
        {
            return new SyotaKoodi(kayttaja);
        }

        public override Page GetMembershipCardsPage(TahoViewModel viewModel)
        {
            return new JasenyhdistysKortitGarvivel(viewModel);
        }

        public override Page GetNewsAndEventsPage()
        {
            return new KiltaMobiili.Views.Tapahtumat();
        }
    }
}
