/*
 * Flattens member benefits into a single list of service provider view models. LoadData chooses
 * among the same repository queries as the category loader and wraps each category in a
 * JasenetukategoriaViewModel. It then appends every one of the category's Palveluntarjoajat to
 * KaikkiEdut. EiEtuja is raised when the request fails or returns no categories. The load runs
 * once per instance, guarded by _dataLoaded, which nothing in this class resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;

using Xamarin.Forms;
using System.Collections.ObjectModel;
using KiltaMobiili.Views;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;

namespace KiltaMobiili.ViewModels
{
    public class EdutKaikkiListanaViewModel : ViewModelBase
    {
        /// <summary>
        /// A private auto-property serves as the backing store for the notifying KaikkiEdut, as
        /// eiEtuja does for EiEtuja.
        /// </summary>
        private ObservableCollection<PalveluntarjoajaViewModel> kaikkiEdut { get; set; }
        public ObservableCollection<PalveluntarjoajaViewModel> KaikkiEdut
        {
            get { return kaikkiEdut; }
            set { kaikkiEdut = value; OnPropertyChanged(nameof(KaikkiEdut)); }
        }

        private bool eiEtuja { get; set; }
        public bool EiEtuja
        {
            get { return eiEtuja; }
            set { eiEtuja = value; OnPropertyChanged(nameof(EiEtuja)); }
        }
        private bool _dataLoaded;


        public EdutKaikkiListanaViewModel()
        {
            // The collection is created once and filled in place, so bindings attached to it see
            // each Add.
            KaikkiEdut = new ObservableCollection<PalveluntarjoajaViewModel>();
        }

        /// <summary>
        /// Being async void, callers cannot await completion; IsBusy and the growing list are the
        /// only progress signals.
        /// </summary>
        public async void LoadData(bool naytaLiitonEdut, bool naytaYhdistystenEdut, string accessToken = null)
        {
            if (_dataLoaded) return;

            IsBusy = true;

            ApiResult<IEnumerable<Jasenetukategoria>> result = null;

            // No TahoId is passed here, unlike the repository in EdutJaAlennuksetViewModel.
            var repo = new JasenetukategoriaUnifiedRepository(Asetukset.WebApiUrl, AppComponents.KiltaAuthenticationManager.GetInstance(null).AuthenticationToken);

            IEnumerable<int> jasenyhdistykset = null;
            if (naytaYhdistystenEdut)
            {

                jasenyhdistykset = from j in (await AppComponents.DataManager.Instance.HaeKayttajanJasenyydet()).Result
                                   select j.JasenyhdistysId;

            }
            // The priority matches the category loader: both flags run the combined query, then
            // each flag alone. There is no regional branch here.
            if (naytaLiitonEdut & naytaYhdistystenEdut)
            {
                result = await repo.HaeJasenetukategoriat(jasenyhdistykset);
            }
            else if (naytaLiitonEdut)
            {
                if (accessToken != null)
                {
                    result = await repo.HaeJasenetukategoriatZalberiaille(accessToken);
                }
                else
                {
                    result = await repo.HaeLiitonJasenetukategoriat();
                }
            }
            else if (naytaYhdistystenEdut)
            {
                result = await repo.HaeYhdistystenJasenetukategoriat(jasenyhdistykset);
            }



            if (result.StatusOk)
            {

                // A successful but empty result sets EiEtuja rather than leaving a silently empty
                // list.
                if (result.Result.Any())
                {
                    // The query is lazy but is enumerated only once, by the foreach below.
                    var edut = (from x in result.Result
                                select new JasenetukategoriaViewModel(x, this));


                    foreach (var eduntarjoaja in edut)
                    {
                        var edutTarjoajat = eduntarjoaja.Palveluntarjoajat;
                        foreach (var tarjoaja in edutTarjoajat)
                        {
                            // Providers are appended in category order and then in provider order
                            // within each category. For example, categories with 2 and 3 providers
                            // give 5 entries.
                            KaikkiEdut.Add(tarjoaja);
                        }
                    }
                }
                else
                {
                    EiEtuja = true;
                }
            }
            else
            {
                EiEtuja = true;
            }

            // Marked as loaded even after a failure, so a later call does not retry.
            _dataLoaded = true;
            IsBusy = false;
        }
    }
}
