using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// Käyttäjän jäsenyydet (jäsenyhdistykset) yhdistystietosivulle.
    /// </summary>
    public class YhdistystiedotViewModel : ViewModelBase
    {
        private readonly KiltaAuthenticationManager _authManager;
        private ObservableCollection<YhdistyskorttiViewModel> _jasenyydet;
        private string _virheviesti;

        public YhdistystiedotViewModel(KiltaAuthenticationManager authManager)
        {
            _authManager = authManager;
        }

        /// <summary>
        /// Voimassa olevat jäsenyydet yhdistyksineen ja rooleineen.
        /// </summary>
        public ObservableCollection<YhdistyskorttiViewModel> Jasenyydet
        {
            get { return _jasenyydet; }
            set { _jasenyydet = value; OnPropertyChanged("Jasenyydet"); }
        }

        /// <summary>
        /// Viesti, kun jäsenyyksiä ei ole tai niitä ei saatu; muuten null.
        /// </summary>
        public string Virheviesti
        {
            get { return _virheviesti; }
            set { _virheviesti = value; OnPropertyChanged("Virheviesti"); }
        }

        /// <summary>
        /// Viimeksi haetut voimassa olevat jäsenyydet.
        /// </summary>
        public IEnumerable<Jasenyys> VoimassaolevatJasenyydet { get; private set; } = Enumerable.Empty<Jasenyys>();

        /// <summary>
        /// Viimeksi haetut käyttäjän yhdistysten roolit.
        /// </summary>
        public IEnumerable<Rooli> Roolit { get; private set; } = Enumerable.Empty<Rooli>();

        /// <summary>
        /// Hakee jäsenyydet verkosta, tai yhteyden puuttuessa sovelluksen tietokannasta.
        /// </summary>
        public async void HaeTiedot()
        {
            IsBusy = true;
            await HaeJasenyydetJaRoolit();
            Jasenyydet = new ObservableCollection<YhdistyskorttiViewModel>(VoimassaolevatJasenyydet
                .Where(x => x.Jasenyhdistys != null)
                .Select(x => new YhdistyskorttiViewModel(x.Jasenyhdistys, x, Roolit)));
            IsBusy = false;
        }

        /// <summary>
        /// Hakee voimassa olevat jäsenyydet ja käyttäjän yhdistysten roolit (verkosta, tai yhteyden
        /// puuttuessa sovelluksen tietokannasta) ja asettaa Virheviestin, kun jäsenyyksiä ei ole.
        /// </summary>
        public async Task HaeJasenyydetJaRoolit()
        {
            var tahoId = _authManager.UserData.TahoId;
            var jasenyysResult = await new JasenyysUnifiedRepository(Asetukset.WebApiUrl, _authManager.AuthenticationToken, tahoId).HaeKayttajanJasenyydet(true);
            var rooliResult = await new RooliUnifiedRepository(Asetukset.WebApiUrl, _authManager.AuthenticationToken, tahoId).HaeKayttajanYhdistystenRoolit(true);

            VoimassaolevatJasenyydet = (jasenyysResult.Result ?? Enumerable.Empty<Jasenyys>())
                .Where(x => x.Alkupvm <= DateTime.Now && (x.Loppupvm == null || x.Loppupvm > DateTime.Now))
                .ToList();
            Roolit = (rooliResult.Result ?? Enumerable.Empty<Rooli>()).ToList();

            if (VoimassaolevatJasenyydet.Any())
            {
                Virheviesti = null;
            }
            else
            {
                Virheviesti = jasenyysResult.StatusOk ? LanguageManager.Messages.EiJasenyyksia : LanguageManager.Messages.TietojaEiSaatavilla;
            }
        }
    }
}
