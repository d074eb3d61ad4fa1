/*
 * Shows member benefits as a tabbed page with one tab per benefit category. The constructor stores
 * which benefit groups to show, reads the user's region id from their extra fields and adds a busy
 * placeholder tab. Each time the page appears, regional pages first fetch the region list once,
 * add the region name to the title and add a toolbar button for picking another region. The page
 * then loads categories through the view model, and LuoSivut swaps the placeholder for real tabs.
 * Picking a region clears the tabs, restores the placeholder and reloads for that region.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using KiltaMobiili.WebApi;
using Plugin.Calendars.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EdutJaAlennuksetMain : BaseTabbedPage
    {
        /// <summary>
        /// Holds the loaded categories; it is also the page's BindingContext.
        /// </summary>
        protected EdutJaAlennuksetViewModel viewModel;

        /// <summary>
        /// These flags choose which benefit groups LoadData fetches and which title and no-data
        /// texts are used.
        /// </summary>
        protected bool liitonEdut;
        protected bool yhdistystenEdut;
        protected bool alueellisetEdut;

        /// <summary>
        /// Title of the tab to select once tabs exist, matched against each child's Title; null
        /// keeps the default tab.
        /// </summary>
        private string _valittuTabi;

        /// <summary>
        /// By default only the union's benefits are shown.
        /// </summary>
        public EdutJaAlennuksetMain() : this(true, false) { }

        /// <summary>
        /// Stays -1 unless the user's "AlueId" field parses or a region is picked from the toolbar.
        /// </summary>
        private int alueId = -1;

        public EdutJaAlennuksetMain(bool naytaLiitonEdut, bool naytaYhdistystenEdut, bool naytaAlueellisetEdut = false, string valittuTabi = null)
        {
            InitializeComponent();

            liitonEdut = naytaLiitonEdut;
            yhdistystenEdut = naytaYhdistystenEdut;
            alueellisetEdut = naytaAlueellisetEdut;

            viewModel = new EdutJaAlennuksetViewModel();
            BindingContext = viewModel;

            if (valittuTabi != null)
            {
                _valittuTabi = valittuTabi;
            }

            if (alueellisetEdut && KiltaAuthenticationManager.UserData.Lisakentat != null)
            {
                var alueIdString =
                    new List<FieldValue>(KiltaAuthenticationManager.UserData.Lisakentat)?.Find(obj =>
                        obj.Key.Equals("AlueId"))
                    ?.Value;

                if (alueIdString != null)
                {
                    // For example, "12" gives 12, while "abc" falls back to -1.
                    alueId = int.TryParse(alueIdString, out var id) ? id : -1;
                }
            }

            Title = this.Asetukset.Tekstit.GetPageTitleJasenedut(liitonEdut, yhdistystenEdut, alueellisetEdut);

            // The page needs a child while data loads; LuoSivut later replaces this placeholder or
            // reuses it for the no-data message.
            Children.Add(CreateDummyPage());
        }

        /// <summary>
        /// Stays null until a fetch succeeds, so a failed fetch is retried on the next appearance
        /// and the toolbar item is added only once.
        /// </summary>
        private ObservableCollection<Alue> Alueet;

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (alueellisetEdut && Alueet == null)
            {
                var haeAlueet = await HaeAlueet();
                if (haeAlueet.StatusOk)
                {
                    Alueet = new ObservableCollection<Alue>(haeAlueet.Result);
                    // If alueId is 12 and a region with Id 12 is named "X", the title gains " -
                    // X".
                    var omaAlue = Alueet.FirstOrDefault(x => x.Id == alueId);
                    if (omaAlue != null)
                    {
                        Title = Title + " - " + omaAlue.Nimi;
                    }

                    ToolbarItems.Add(new ToolbarItem("Näytä alueet", AsetuksetBase.HaeAsetukset().Kuvakansio + "mapmarker.png", async () =>
                    {
                        await ShowLocalAreasAsync();
                    }));
                }
            }


            // -1 means the user data held no usable region id, so loading falls back to the page's flags.
            if (alueellisetEdut && alueId != -1)
            {
                // With a known region, only regional benefits for that region are loaded, whatever
                // the other flags say.
                await viewModel.LoadData(false, false, true, null, alueId);
            }
            else
            {
                await viewModel.LoadData(liitonEdut, yhdistystenEdut, alueellisetEdut);
            }

            LuoSivut();
        }

        protected void LuoSivut()
        {
            if (viewModel.Kategoriat != null && viewModel.Kategoriat.Any())
            {
                // A single child means only the placeholder is present, so tabs built on an
                // earlier appearance are kept. New tabs are added before the placeholder is
                // removed, so the page never has zero children.
                if (Children.Count == 1)
                {
                    // Luodaan uudet datasta ja poistetaan ensimmäinen dummy
                    foreach (var jasenedutKategoriaViewmodel in viewModel.Kategoriat)
                    {
                        Children.Add(new EdutJaAlennuksetContent(jasenedutKategoriaViewmodel));
                    }
                    Children.RemoveAt(0);
                }
                if (_valittuTabi != null)
                {
                    CurrentPage = Children.FirstOrDefault(x => x.Title == _valittuTabi);
                }
            }
            else
            {
                // With no categories, the placeholder stays and shows the no-data text instead of
                // its busy state.
                var content = (EdutJaAlennuksetContent)Children[0];
                content.SetNoDataMessage(this.Asetukset.Tekstit.GetMsgJasenetujaEiSaatavilla(liitonEdut, yhdistystenEdut, alueellisetEdut));
                content.SetIsBusy(false);
            }
        }

        private async Task ShowLocalAreasAsync()
        {
            // Returns the chosen region name, the cancel label, or null if the sheet is dismissed.
            string result = await DisplayActionSheet(LanguageManager.Labels.ValitseEtuAlue, LanguageManager.Labels.Cancel, null, Alueet.Select(x => x.Nimi).ToArray());
            if (result != null && !result.Equals(LanguageManager.Labels.Cancel))
            {
                foreach (var item in Alueet)
                {
                    // Regions are matched by name, and the first match wins.
                    if (item.Nimi == result)
                    {
                        Title = this.Asetukset.Tekstit.GetPageTitleJasenedut(false, false, true) + " - " + result;
                        // Resetting to the lone placeholder brings Children.Count back to 1, so
                        // LuoSivut builds tabs for the new region.
                        Children.Clear();
                        Children.Add(CreateDummyPage());

                        // Storing the id makes later appearances reload this same region.
                        alueId = item.Id;

                        await viewModel.ForceLoadData(false, false, true, null, item.Id);
                        LuoSivut();
                        break;
                    }
                }
            }
        }

        private Page CreateDummyPage()
        {
            // An empty category marked busy gives a loading tab.
            return new EdutJaAlennuksetContent(new JasenetukategoriaViewModel(new Jasenetukategoria(), null)
            {
                IsBusy = true
            });
        }

        private async Task<ApiResult<IEnumerable<Alue>>> HaeAlueet()
        {
            // The repository is built on every call with the configured URL and the current token.
            var repo = new AlueWebRepository(this.Asetukset.WebApiUrl, KiltaAuthenticationManager.AuthenticationToken);
            return await repo.HaeAlueet();
        }
    }
}
