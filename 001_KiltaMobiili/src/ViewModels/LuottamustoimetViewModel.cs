/*
 * Loads the Luottamustoimi records of the signed-in user and exposes them to a list view.
 * HaeLuottamustoimet resets the state flags, then queries the repository with the current token
 * and the user's TahoId. It then either appends the rows or sets flags that tell a failed request
 * (DataNotAvailable) apart from an empty answer (DataCountZero); both failure cases also set
 * IsError and the same message.
 */
using KiltaMobiili.Language;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace KiltaMobiili.ViewModels
{
    public class LuottamustoimetViewModel : ViewModelBase
    {
        /// <summary>
        /// Asetukset.
        /// </summary>
        private AsetuksetBase _asetukset;

        /// <summary>
        /// Käyttäjän hallinta.
        /// </summary>
        private KiltaAuthenticationManager _authManager;

        private bool _dataNotAvailable;

        private bool _dataCountZero;

        /// <summary>
        /// Virheviesti.
        /// </summary>
        protected string virheviesti;

        /// <summary>
        /// Virhe?
        /// </summary>
        protected bool isError;

        private bool dataLoaded;


        public LuottamustoimetViewModel(AsetuksetBase asetukset, KiltaAuthenticationManager authManager)
        {
            this._asetukset = asetukset;
            this._authManager = authManager;

            // Created once here; the setter is private, so the view keeps binding to this same
            // collection.
            this.Luottamustoimet = new ObservableCollection<Luottamustoimi>();      
        }

        public string Title
        {
            get { return LanguageManager.Labels.Luottamustoimet; }
        }

        /// <summary>
        /// Ei dataa?
        /// </summary>
        public bool DataNotAvailable
        {
            get { return _dataNotAvailable; }
            set { _dataNotAvailable = value; OnPropertyChanged("DataNotAvailable"); }
        }

        public bool DataCountZero
        {
            get { return _dataCountZero; }
            set { _dataCountZero = value; OnPropertyChanged("DataCountZero"); }
        }

        /// <summary>
        /// Virheviesti listassa.
        /// </summary>  
        public string Virheviesti
        {
            get { return virheviesti; }
            set { virheviesti = value; OnPropertyChanged("Virheviesti"); }
        }

        /// <summary>
        /// Virhe?
        /// </summary>
        public bool IsError
        {
            get { return isError; }
            set { isError = value; OnPropertyChanged("IsError"); }
        }

        public bool DataLoaded
        {
            get { return dataLoaded; }
            set { dataLoaded = value; OnPropertyChanged("DataLoaded"); }
        }


        public ObservableCollection<Luottamustoimi> Luottamustoimet { get; private set; }

        public async Task HaeLuottamustoimet()
        {
            // The flags are reset before each load; Virheviesti keeps its old value until a
            // failure overwrites it.
            IsBusy = true;
            IsError = false;
            DataNotAvailable = false;
            DataCountZero = false;

            LuottamustoimiUnifiedRepository luottamustoimiWebRepository = new LuottamustoimiUnifiedRepository(_asetukset.WebApiUrl, _authManager.AuthenticationToken);
            // The query is keyed by the TahoId in the user data held by the authentication
            // manager, so a signed-in user is expected.
            ApiResult<IEnumerable<Luottamustoimi>> result = await luottamustoimiWebRepository.HaeLuottamustoimet(_authManager.UserData.TahoId, true);

            if (result.StatusOk)
            {
                if (result.Result.Any())
                {
                    // Rows are appended to what the collection already holds; it is not cleared,
                    // so a second call adds the rows again.
                    foreach(var item in result.Result)
                    {
                        Luottamustoimet.Add(item);
                    }
                }
                else
                {
                    // An empty successful answer sets DataCountZero, not DataNotAvailable, so the
                    // view can tell it apart from a failed request.
                    DataCountZero = true;
                    IsError = true;
                    Virheviesti = LanguageManager.Messages.TietojaEiSaatavilla;
                }
            }
            else
            {
                DataNotAvailable = true; // Yhteys ei toimi
                IsError = true;
                Virheviesti = LanguageManager.Messages.TietojaEiSaatavilla;
            }

            // DataLoaded is set on every path, success or failure, once the request has finished.
            DataLoaded = true;
            IsBusy = false;
        }
    }
}
