/*
 * Builds a tabbed news view of RSS pages: the constructor adds the app's own feed tab when a feed
 * address is set, and the first appearance fetches the user's memberships and appends one tab per
 * association that has a feed, after that tab.
 */
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;

namespace KiltaMobiili.Views
{
    public class UutisetTabbed : BaseTabbedPage
    {
        public UutisetTabbed()
        {
            Title = LanguageManager.Labels.Uutiset;

            AlustaSivu();
        }

        private void AlustaSivu()
        {
            // Lisätään liitoksen oma RSS-syöte ensimmäisenä sivuna
            if (!string.IsNullOrEmpty(Asetukset.RSSFeedUrl))
            {
                var liityntaSivu = new RSSPage(Asetukset.RSSFeedUrl, LanguageManager.Labels.Uutiset);
                Children.Add(liityntaSivu);
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (!ContentCreated)
            {
                // The flag is set before the await, so a second appearance during the fetch does
                // not start another load and add duplicate tabs.
                ContentCreated = true;
                await AlustaYhdistystenUutissivut();
            }
        }

        private async Task AlustaYhdistystenUutissivut()
        {
            //Hae omat jäsenyydet
            var jasenyysRepo = new JasenyysUnifiedRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken, KiltaAuthenticationManager.UserData.TahoId);
            var res = await jasenyysRepo.HaeKayttajanJasenyydet(true);

            // On a failed status, only the app's own feed tab, if any, remains.
            if (res.StatusOk)
            {
                foreach (var jasenyhdistys in res.Result.Select(x => x.Jasenyhdistys))
                {
                    // Memberships without an association get no tab.
                    if (jasenyhdistys != null && !string.IsNullOrEmpty(jasenyhdistys.RSS))
                    {
                        //Kullakin jasenyydella oman rss-syote
                        Children.Add(new RSSPage(jasenyhdistys.RSS, jasenyhdistys.KokoNimi));
                    }
                }
            }
        }
    }
}
