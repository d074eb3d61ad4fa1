/*
 * Loads member benefit categories from the web API into Kategoriat and chooses the repository
 * query from the flags passed in. LoadData runs once per instance: after it completes, later calls
 * return at once until ForceLoadData clears the flag. The repository gets the shared
 * authentication manager's token and the user's TahoId. When association benefits are requested,
 * the association IDs come from the user's memberships through DataManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;

using Xamarin.Forms;
using System.Collections.ObjectModel;
using KiltaMobiili.Views;
using KiltaMobiili.AppComponents.Repositories;
using System.Threading.Tasks;

namespace KiltaMobiili.ViewModels
{
    public class EdutJaAlennuksetViewModel : ViewModelBase
    {
        private bool dataLoaded;
        private ObservableCollection<JasenetukategoriaViewModel> _kategoriat;
        public ObservableCollection<JasenetukategoriaViewModel> Kategoriat
        {
            get { return _kategoriat; }
            set { _kategoriat = value; OnPropertyChanged(nameof(Kategoriat)); }
        }

        public async Task ForceLoadData(bool naytaLiitonEdut, bool naytaYhdistystenEdut, bool naytaAlueellisetEdut = false, string accessToken = null, int? alue = null)
        {
            // Clearing the flag is what lets LoadData run again; otherwise the call would return
            // immediately.
            dataLoaded = false;
            await LoadData(naytaLiitonEdut, naytaYhdistystenEdut, naytaAlueellisetEdut, accessToken, alue);
        }

        public async Task LoadData(bool naytaLiitonEdut, bool naytaYhdistystenEdut, bool naytaAlueellisetEdut = false, string accessToken = null, int? alue = null)
        {
            if (dataLoaded)
                return;

            IsBusy = true;

            ApiResult<IEnumerable<Jasenetukategoria>> result = null;
            var repo = new JasenetukategoriaUnifiedRepository(Asetukset.WebApiUrl, KiltaAppContext.KiltaAuthenticationManager.AuthenticationToken, KiltaAppContext.KiltaAuthenticationManager.UserData.TahoId);

            IEnumerable<int> jasenyhdistykset = null;
            // Memberships are fetched only when association benefits are wanted; the select is
            // lazy and is enumerated by the repository call.
            if (naytaYhdistystenEdut)
            {
                jasenyhdistykset = from j in (await AppComponents.DataManager.Instance.HaeKayttajanJasenyydet()).Result
                                   select j.JasenyhdistysId;

            }
            // Flags are checked in priority order: both naytaLiitonEdut and naytaYhdistystenEdut,
            // then each alone, then regional. For example, (true, true, true) runs only the
            // combined query.
            if (naytaLiitonEdut & naytaYhdistystenEdut)
            {
                result = await repo.HaeJasenetukategoriat(jasenyhdistykset);
            }
            else if (naytaLiitonEdut)
            {
                // A supplied access token switches to HaeJasenetukategoriatZalberiaille instead of
                // HaeLiitonJasenetukategoriat.
                if(accessToken != null)
                {
                    result = await repo.HaeJasenetukategoriatZalberiaille(accessToken);
                } else
                {
                    result = await repo.HaeLiitonJasenetukategoriat();
                }
                
            }
            else if (naytaYhdistystenEdut)
            {
                result = await repo.HaeYhdistystenJasenetukategoriat(jasenyhdistykset);
            } else if (naytaAlueellisetEdut)
            {
                // A null alue is sent as 0.
                result = await repo.HaeAlueellisetJasenetukategoriat(alue.GetValueOrDefault());

            }

            if (result.StatusOk)
            {
                // Each category view model gets this instance as its parent. On a failed status,
                // Kategoriat keeps its earlier value.
                Kategoriat = new ObservableCollection<JasenetukategoriaViewModel>(result.Result.Select(x => new JasenetukategoriaViewModel(x, this)));
            }

            // Set even when the request failed, so LoadData alone will not retry a failed load.
            dataLoaded = true;
            IsBusy = false;
        }
    }
}
