/*
 * Builds a tabbed news-and-events page. The events tab is always added first. A news feed tab
 * follows, taken from a supplied view model or else from the configured feed address. On the first
 * appearance only, and only if association news is enabled, the page fetches the user's
 * memberships from the web API. It then adds one feed tab for each member association that has a
 * feed address.
 */
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views
{
    public partial class UutisetJaTapahtumat : BaseTabbedPage
    {
        private readonly RSSPageViewModel customRssViewModel;

        /// <summary>
        /// Default constructor
        /// </summary>
        public UutisetJaTapahtumat() : this(null)
        {
             
        }

        public UutisetJaTapahtumat(RSSPageViewModel rssViewModel)
        {
            // Stored before AlustaSivu runs, because that method picks the news tab's source from
            // this field.
            customRssViewModel = rssViewModel;
            InitializeComponent();
            Title = LanguageManager.Labels.UutisetJaTapahtumat;
            AlustaSivu();
        }

        private void AlustaSivu()
        {
            Children.Add(new Tapahtumat());
            // A brand's own view model brings its own feed address, so its news tab comes without
            // the shared feed setting.
            if (customRssViewModel != null || !string.IsNullOrEmpty(Asetukset.RSSFeedUrl))
            {
                RSSPage uutisSiv = null;
                // The outer condition guarantees that the configured feed address is non-empty on
                // this branch.
                if(customRssViewModel == null)
                {
                    uutisSiv = new RSSPage(Asetukset.RSSFeedUrl, LanguageManager.Labels.Uutiset);
                }
                else
                {
                    uutisSiv = new RSSPage(customRssViewModel, LanguageManager.Labels.Uutiset);
                }

                Children.Add(uutisSiv);

                if(Asetukset.AvaaUutisetOletuksenaUutisetJaTapahtumatSivulla)
                {
                    SelectedItem = uutisSiv;
                }
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The flag is set before the await, so a reappearance during the fetch cannot add the
            // association tabs twice.
            if (!ContentCreated)
            {
                ContentCreated = true;
                if (Asetukset.YhdistystenUutisetKaytossa)
                {
                    await AlustaYhdistystenUutissivut();
                }
            }
  
        }

        private async Task AlustaYhdistystenUutissivut()
        {
            var repo = new JasenyysUnifiedRepository(Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken, KiltaAuthenticationManager.UserData.TahoId);
            ApiResult<IEnumerable<Jasenyys>> apiResult = await repo.HaeKayttajanJasenyydet(true);

            // On a failed result, no association tabs are added and the page keeps its initial
            // tabs.
            if (apiResult.StatusOk)
            {
                var jasenyysTahot = apiResult.Result.Select(x => x.Jasenyhdistys);
                foreach (var jasenyysTaho in jasenyysTahot)
                {
                    // Memberships without an association, and associations without a feed address,
                    // are skipped. Every other association gets a tab titled with its full name,
                    // in result order.
                    if (jasenyysTaho != null)
                    {
                        if (!string.IsNullOrEmpty(jasenyysTaho.RSS))
                        {
                            Children.Add(new RSSPage(jasenyysTaho.RSS, jasenyysTaho.KokoNimi));
                        }
                    }
                }
            }
        }
    }
}
