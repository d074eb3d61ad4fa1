using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Jäsentiedot välilehtinä: omat tiedot sekä asetusten mukaan yhdistystiedot
    /// (YhdistystiedotvalilehtiKaytossa) ja jäsenyhdistysten kortit (YhdistystiedotKortteinaValilehtiKaytossa).
    /// Välilehdet saadaan PageManagerilta, joten brändi voi vaihtaa niiden sivut.
    /// </summary>
    public class Jasentiedot : BaseTabbedPage
    {
        public Jasentiedot(TahoViewModel viewModel)
        {
            Title = Asetukset.Tekstit.OmatTiedotOtsikkoTeksti;

            var pageManager = Asetukset.PageManager;
            Children.Add(pageManager.GetOmatTiedotPage(viewModel));

            if (Asetukset.YhdistystiedotvalilehtiKaytossa)
            {
                Children.Add(pageManager.GetYhdistystiedotPage(viewModel));
            }

            if (Asetukset.YhdistystiedotKortteinaValilehtiKaytossa)
            {
                Children.Add(pageManager.GetMembershipCardsPage(viewModel));
            }
        }
    }
}
