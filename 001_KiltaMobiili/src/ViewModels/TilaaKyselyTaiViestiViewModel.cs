/*
 * Backs a page for listing, adding and removing the signed-in user's subscription codes.
 * LataaTilaukset loads the list, Tilaa adds a code and PoistaTilaus removes one. Each goes through
 * a new TilauksetWebRepository with the current token and TahoId. The view's flags are computed
 * from IsLoaded and from whether Tilaukset is null or empty, so each method raises their names by
 * hand after changing that state.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;

namespace KiltaMobiili.ViewModels
{
    public class TilaaKyselyTaiViestiViewModel : ViewModelBase
    {
        private ObservableCollection<Tilauskoodi> tilaukset;
        private bool voikoTilata;
        public ObservableCollection<Tilauskoodi> Tilaukset
        {
            get { return tilaukset; }
            set
            {
                tilaukset = value;
                OnPropertyChanged("Tilaukset");
                OnPropertyChanged("EiTilauksia");
                OnPropertyChanged("OnkoTilauksia");
            }
        }

        public string KoodiFieldText { get; set; }

        public bool VoikoTilata
        {
            get { return voikoTilata; }
            set
            {
                voikoTilata = value;
                OnPropertyChanged("VoikoTilata");
                OnPropertyChanged("VoikoTilataOpacity");
            }
        }

        /// <summary>
        /// Plain property with no notification; the methods raise the derived flags after writing
        /// it.
        /// </summary>
        public bool IsLoaded { get; set; }

        /// <summary>
        /// Fully opaque when VoikoTilata is true and 0.3 otherwise; the VoikoTilata setter raises
        /// this name too.
        /// </summary>
        public double VoikoTilataOpacity
        {
            get { return VoikoTilata ? 1.0 : 0.3; }
        }

        public bool EiTilauksia
        {
            get { return IsLoaded && Tilaukset != null && Tilaukset.Count == 0; }
        }

        public bool OnkoTilauksia
        {
            get { return IsLoaded && Tilaukset != null && Tilaukset.Count > 0; }
        }

        public bool LatausOk
        {
            get { return IsLoaded && Tilaukset != null; }
        }

        /// <summary>
        /// A failed load leaves Tilaukset null, which is how a failure shows here; before the first
        /// load all four flags are false.
        /// </summary>
        public bool LatausFailed
        {
            get { return IsLoaded && Tilaukset == null; }
        }

        public TilaaKyselyTaiViestiViewModel()
        {
            IsLoaded = false;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or learn when it ends.
        /// </summary>
        public async void LataaTilaukset()
        {
            IsBusy = true;
            var tilausRepository = new TilauksetWebRepository(Asetukset.WebApiUrl,
                KiltaAuthenticationManager.GetInstance(Asetukset.WebApiUrl).AuthenticationToken);
            var result = await tilausRepository.GetAll(KiltaAppContext.Current.KiltaAuthenticationManager.UserData.TahoId);
            // IsLoaded is set before Tilaukset so the flags raised afterwards see the loaded
            // state; on failure Tilaukset keeps its earlier value.
            IsLoaded = true;
            IsBusy = false;
            if (result.StatusOk)
            {
                Tilaukset = new ObservableCollection<Tilauskoodi>(result.Result);
            }
            OnPropertyChanged("LatausOk");
            OnPropertyChanged("LatausFailed");
            OnPropertyChanged("OnkoTilauksia");
            OnPropertyChanged("EiTilauksia");
        }

        /// <summary>
        /// Returns the server's status code whether or not the add succeeded; blank or whitespace
        /// input returns StatusErrorInvalidRequest without a server call.
        /// </summary>
        public async System.Threading.Tasks.Task<ApiResultStatusCode> Tilaa(string code)
        {
            // Do not do any validation. Backend will take care of it.
            if (string.IsNullOrWhiteSpace(code))
                return ApiResultStatusCode.StatusErrorInvalidRequest;
            IsBusy = true;
            var tilausRepository = new TilauksetWebRepository(Asetukset.WebApiUrl,
                KiltaAuthenticationManager.GetInstance(Asetukset.WebApiUrl).AuthenticationToken);
            var result = await tilausRepository.Tilaa(code.Trim(), KiltaAuthenticationManager.GetInstance(Asetukset.WebApiUrl).UserData.TahoId);
            IsBusy = false;

            if (result.StatusOk)
            {
                // After a failed first load Tilaukset is null, so the list starts with the new code.
                if (Tilaukset == null)
                {
                    Tilaukset = new ObservableCollection<Tilauskoodi>();
                }
                // Appends the new code returned by the server; Add alone does not raise the
                // derived flags, hence the calls below.
                Tilaukset.Add(result.Result);
                OnPropertyChanged("LatausOk");
                OnPropertyChanged("LatausFailed");
                OnPropertyChanged("OnkoTilauksia");
                OnPropertyChanged("EiTilauksia");
            }
            return result.StatusCode;
        }

        public async System.Threading.Tasks.Task<bool> PoistaTilaus(Tilauskoodi koodi)
        {
            IsBusy = true;
            var tilausRepository = new TilauksetWebRepository(Asetukset.WebApiUrl,
                KiltaAuthenticationManager.GetInstance(Asetukset.WebApiUrl).AuthenticationToken);
            // Deletes by the code's Id; the local list is changed only when the server call
            // returns true.
            var result = await tilausRepository.Poista(koodi.Id, KiltaAppContext.Current.KiltaAuthenticationManager.UserData.TahoId);
            if (result)
            {
                Tilaukset.Remove(koodi);
                OnPropertyChanged("OnkoTilauksia");
                OnPropertyChanged("EiTilauksia");
            }
            IsBusy = false;
            return result;
        }
    }
}
