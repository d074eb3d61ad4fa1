using System.Collections.ObjectModel;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BLL;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// Käyttäjän jäsenyydet (jäsenyhdistykset) yhdistystietosivulle.
    /// </summary>
    public class YhdistystiedotViewModel : ViewModelBase
    {
        private readonly KiltaAuthenticationManager _authManager;
        private ObservableCollection<Jasenyys> _jasenyydet;

        public YhdistystiedotViewModel(KiltaAuthenticationManager authManager)
        {
            _authManager = authManager;
        }

        public ObservableCollection<Jasenyys> Jasenyydet
        {
            get { return _jasenyydet; }
            set { _jasenyydet = value; OnPropertyChanged("Jasenyydet"); }
        }

        /// <summary>
        /// Hakee jäsenyydet verkosta, tai yhteyden puuttuessa sovelluksen tietokannasta.
        /// </summary>
        public async void HaeTiedot()
        {
            IsBusy = true;
            var repository = new JasenyysUnifiedRepository(Asetukset.WebApiUrl, _authManager.AuthenticationToken, _authManager.UserData.TahoId);
            var result = await repository.HaeKayttajanJasenyydet(true);
            if (result.Result != null)
            {
                Jasenyydet = new ObservableCollection<Jasenyys>(result.Result);
            }
            IsBusy = false;
        }
    }
}
