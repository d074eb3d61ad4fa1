/*
 * Backs the membership fee exemption form. LoadData fetches the exemption reasons the user can
 * choose from, the view fills the Jasenmaksuvapautus property, and SaveJasenmaksuvapautus sends
 * that object to the server. Properties raise PropertyChanged by name, and IsBusy is set around
 * each server call.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace KiltaMobiili.ViewModels.Jasenmaksut
{
    public class JasenmaksuvapautuksetViewModel : ViewModelBase
    {
        private readonly KiltaAuthenticationManager _authManager;
        private readonly bool _isConnectionAvailable;

        /// <summary>
        /// Null until a load succeeds; a failed load leaves it unchanged.
        /// </summary>
        private ObservableCollection<JasenmaksuvapautuksenSyy> jasenmaksuvapautuksenSyyt;
        private Jasenmaksuvapautus jasenmaksuvapautus;
        private bool dataLoaded;

        public JasenmaksuvapautuksetViewModel( KiltaAuthenticationManager authManager, bool isConnectionAvailable )
        {
            _authManager = authManager;
            _isConnectionAvailable = isConnectionAvailable;
            DataLoaded = false;
        }

        public ObservableCollection<JasenmaksuvapautuksenSyy> JasenmaksuvapautuksenSyyt
        {
            get
            {
                return jasenmaksuvapautuksenSyyt;
            }
            set
            {
                jasenmaksuvapautuksenSyyt = value;
                OnPropertyChanged("JasenmaksuvapautuksenSyyt");
            }
        }

        public Jasenmaksuvapautus Jasenmaksuvapautus
        {
            get
            {
                return jasenmaksuvapautus;
            }
            set
            {
                jasenmaksuvapautus = value;
                OnPropertyChanged("Jasenmaksuvapautus");
            }
        }

        public bool DataLoaded
        {
            get
            {
                return dataLoaded;
            }
            set
            {
                dataLoaded = value;
                OnPropertyChanged("DataLoaded");
            }
        }

        /// <summary>
        /// Returns void, so callers learn it has finished through DataLoaded. DataLoaded becomes
        /// true even when the request failed.
        /// </summary>
        public async void LoadData()
        {
            IsBusy = true;

            var jasenmaksuvapausSyyWebRepository = new JasenmaksuvapautusSyyWebRepository( Asetukset.WebApiUrl, _authManager.AuthenticationToken );
            ApiResult<IEnumerable<JasenmaksuvapautuksenSyy>> jasenmaksuvapautuksenSyyResult = await jasenmaksuvapausSyyWebRepository.GetAll();

            // Only an OK status replaces the reasons list. Any other status keeps the previous
            // list, which is null before the first success.
            if ( jasenmaksuvapautuksenSyyResult.StatusCode == ApiResultStatusCode.OK )
            {
                JasenmaksuvapautuksenSyyt = new ObservableCollection<JasenmaksuvapautuksenSyy>( jasenmaksuvapautuksenSyyResult.Result );
            }

            DataLoaded = true;
            IsBusy = false;
        }

        public async Task<bool> SaveJasenmaksuvapautus()
        {
            IsBusy = true;
            var repo = new JasenmaksuvapautusWebRepository( Asetukset.WebApiUrl, _authManager.AuthenticationToken );
            // Sends whatever object the Jasenmaksuvapautus property holds when called, so the form
            // must fill it before saving.
            ApiResult<object> result = await repo.Save( Jasenmaksuvapautus );
            IsBusy = false;
            // True only for an OK status code.
            return result.StatusCode == ApiResultStatusCode.OK;
        }
    }
}
