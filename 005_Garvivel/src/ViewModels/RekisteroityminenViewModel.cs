/*
 * Holds the registration form's state for RegisterGarvivel. The name and contact properties read
 * and write directly into one MobiilikorttiKayttaja object. The role picker is backed by
 * Roolitiedot, which LataaTiedot loads once from the web API. RegisterCommand validates through
 * the page's IValidationService and sends the user to the API without a token. On success it opens
 * the code-entry page with the user the server returned.
 */
using Garvivel.AppComponents;
using Garvivel.BLL;
using Garvivel.Language;
using Garvivel.Views;
using Garvivel.WebApi;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace Garvivel.ViewModels
{
    /// <summary>
    /// ViewModel rekisteröitymiselle
    /// </summary>
    public class RekisteroityminenViewModel : ViewModelBase
    {
        /// <summary>
        /// This object is the form's single store, so the object passed in from login is filled in
        /// place. It is replaced by the server's copy after registration.
        /// </summary>
        private MobiilikorttiKayttaja _kayttaja;
        private ObservableCollection<Rooli> _roolitiedot;
        /// <summary>
        /// This is set only after a successful load, so a failed load is tried again the next time
        /// LataaTiedot runs.
        /// </summary>
        private bool _dataLoaded;
        private readonly IValidationService _validationService;
        private bool _isValid;
        private bool _failed;
        private string _virheviesti;

        /// <param name="kayttaja">Käytetään, jos ohjelmaan syötetyistä tiedoista saadaan myös taholle tulevat tiedot</param>
        public RekisteroityminenViewModel(MobiilikorttiKayttaja kayttaja, IValidationService validationService)
        {
            _kayttaja = kayttaja;
            _validationService = validationService;
            // Command wraps an async void method, so the UI thread does not wait for registration
            // to finish, and nothing awaits it.
            RegisterCommand = new Command(Rekisteroidy);
        }

        #region Tietosidonnaiset

        public string Etunimi
        {
            get => _kayttaja.Etunimi;
            set
            {
                _kayttaja.Etunimi = value;
                OnPropertyChanged(nameof(Etunimi));
            }
        }

        public string Sukunimi
        {
            get => _kayttaja.Sukunimi;
            set
            {
                _kayttaja.Sukunimi = value;
                OnPropertyChanged(nameof(Sukunimi));
            }
        }

        public string Puhelinnumero
        {
            get => _kayttaja.Puhelinnumero;
            set
            {
                _kayttaja.Puhelinnumero = value;
                OnPropertyChanged(nameof(Puhelinnumero));
            }
        }

        public string Email
        {
            get => _kayttaja.Email;
            set
            {
                _kayttaja.Email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }

        public bool Failed
        {
            get => _failed;
            set
            {
                _failed = value;
                OnPropertyChanged(nameof(Failed));
            }
        }

        public ObservableCollection<Rooli> Roolitiedot
        {
            get => _roolitiedot;
            set
            {
                _roolitiedot = value;
                OnPropertyChanged(nameof(Roolitiedot));
                // Replacing the role list also signals ValittuRooli, so the picker looks up the
                // current RooliId again in the new list.
                OnPropertyChanged(nameof(ValittuRooli));
            }
        }

        public object ValittuRooli
        {
            // This is null until roles are loaded, or when RooliId matches none of them.
            get => Roolitiedot?.FirstOrDefault(x => x.Id == _kayttaja.RooliId);
            set
            {
                if (Roolitiedot != null)
                {
                    // The selected role is matched by Id, and that Id is written to RooliId. While
                    // Roolitiedot is null, a selection is ignored.
                    _kayttaja.RooliId = Roolitiedot.First(x => ((Rooli) value).Id == x.Id).Id;
                    OnPropertyChanged(nameof(ValittuRooli));
                }
            }
        }

        public string Virheviesti
        {
            get => _virheviesti;
            set
            {
                _virheviesti = value;
                OnPropertyChanged(nameof(Virheviesti));
            }
        }

        #endregion

        /// <summary>
        /// Lataa kentän Roolitiedot
        /// </summary>
        public async Task LataaTiedot()
        {
            // Once loaded, later calls return at once. RegisterGarvivel calls this on every
            // OnAppearing.
            if(_dataLoaded)
            {
                return;
            }
            IsBusy = true;
            // Roles are fetched with a null token, so this works before the user has an account.
            var repo = new GarvivelRooliWebRepository(Asetukset.WebApiUrl, null);
            var data = await repo.GetAll();
            if (data.StatusOk)
            {
                Roolitiedot = new ObservableCollection<Rooli>(data.Result);
                Failed = false;
                Virheviesti = null;
                _dataLoaded = true;
            }
            else
            {
                // A failed load sets an error but leaves Roolitiedot unchanged.
                Failed = true;
                Virheviesti = LanguageManagerGarvivel.CustomContent.Tiedonhakuvirheviesti;
            }
            IsBusy = false;
        }

        public ICommand RegisterCommand { get; }

        /// <summary>
        /// Lähettää rekisteröitymispyynnön ja jos saa vastauksen, niin siirtyy KoodinSyöttämiseen
        /// </summary>
        private async void Rekisteroidy()
        {
            // IsValid is stored, so the view can react to the result. IsBusy is set to false at
            // the end even when validation fails.
            IsValid = _validationService.Validate();
            if (IsValid)
            {
                IsBusy = true;
                var repo = new GarvivelUserWebRepository(Asetukset.WebApiUrl, null);
                var apiResult = await repo.RekisteroiKayttaja(_kayttaja);
                // A returned user is kept even when the status is not OK.
                if (apiResult.Result != null)
                {
                    _kayttaja = apiResult.Result;
                }
                if (apiResult.StatusOk)
                {
                    Failed = false;
                    Virheviesti = null;
                    // Navigation is started but not awaited, so IsBusy turns false while the page
                    // push may still be running.
                    SiirrySyottamaanKoodi();
                }
                else
                {
                    Failed = true;
                    // A registration failure shows the generic login-failed message.
                    Virheviesti = KiltaMobiili.Language.LanguageManager.Messages.KirjautuminenEpaonnistui;
                }
            }

            IsBusy = false;
        }

        private void SiirrySyottamaanKoodi()
        {
            // The code-entry page is pushed through the topmost page in the main page's stack, and
            // it receives the user the server returned.
            Application.Current.MainPage.Navigation.NavigationStack.Last().Navigation.PushAsync(new SyotaKoodi(_kayttaja));
        }
    }
}
