/*
 * Maps app screens to Evdanor-specific pages by overriding the shared PageManager factory methods,
 * so shared code that asks the manager for a page gets these classes. The overrides build a new
 * page on every call, except the news page, which is built by the base overload. AsetuksetEvdanor
 * returns this manager from GetPageManager, which is how it gets selected.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using KiltaMobiili.Views;
using Evdanor.ViewModels;
using Evdanor.Views;
using Evdanor.Views.AdvancedLogin;
using Xamarin.Forms;


namespace Evdanor.AppComponents
{
    public class PageManagerEvdanor : PageManager
    {
        public override Page GetAdvancedLoginPage() => new LoginKirjautuminenEvdanor();
        public override Page GetOmatTiedotPage(TahoViewModel viewModel) => new OmatTiedotEvdanor(viewModel);
        public override Page GetMemberInfoPage(TahoViewModel viewModel) => new Jasentiedot(viewModel);
        public override Page GetFrontPage() => new EtusivuEvdanor();
        public override Page GetCardPage() => new JasenkorttiEvdanor();
        public override Page GetContactInfoPage() => new YhteystiedotEvdanor();
        public override Page GetMemberInfoEditPage(TahoViewModel viewModel, Taho t = null) => new JasentiedotEditEvdanor(viewModel);
        /// <summary>
        /// The fees screen has no Evdanor variant, so the shared union-type page from KiltaMobiili
        /// is used directly.
        /// </summary>
        public override Page GetMembershipFeesPage() => new KiltaMobiili.Views.Jasenmaksut.JasenmaksutAmmattiliitto();
        /// <summary>
        /// A new RSS view model is created on each call, with the feed URL read from
        /// AsetuksetBase.HaeAsetukset(). It is then handed to the base overload, which builds the
        /// page.
        /// </summary>
        public override Page GetNewsAndEventsPage() => base.GetNewsAndEventsPage(new RSSPageViewModelEvdanor(AsetuksetBase.HaeAsetukset().UutisetRSSFeedUrl, false, 0));
        /// <summary>
        /// Static pages have no base counterpart, so callers must call PageManagerEvdanor by name.
        /// </summary>
        public static Page GetJasenasiatPage() => new Jasenasiat();
        public static Page GetTyosuhdeasiatPage() => new Tyosuhdeasiat();
        public static Page GetYhteydenottoKeskusteluPage(YhteydenottoViewModel yhteydenotto) => new YhteydenottoKeskustelu(yhteydenotto);
    }
}
