/*
 * Loads the ansiomerkki list for one taho from the web API and prepares display text for each
 * item. LoadData builds a repository from the configured URL and the token held by the injected
 * authentication manager. On success it fills Ansiomerkit; when nothing is left to show it sets an
 * error message. IsBusy is raised for the whole load.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace KiltaMobiili.ViewModels
{
    public class AnsiomerkkiViewModel : ViewModelBase
    {
        private KiltaAuthenticationManager authManager;

        protected string virheviesti;
        public string Virheviesti
        {
            get { return virheviesti; }
            set { virheviesti = value; OnPropertyChanged("Virheviesti"); }
        }

        protected bool isError;
        public bool IsError
        {
            get { return isError; }
            set { isError = value; OnPropertyChanged("IsError"); }
        }

        protected ObservableCollection<AnsiomerkkiTieto> ansiomerkit;
        public ObservableCollection<AnsiomerkkiTieto> Ansiomerkit
        {
            get { return ansiomerkit; }
            set { ansiomerkit = value; OnPropertyChanged("Ansiomerkit"); }
        }

        public AnsiomerkkiViewModel(KiltaAuthenticationManager authManager)
        {
            this.authManager = authManager;
        }

        public virtual async Task LoadData(int tahoId)
        {

            IsBusy = true;
            // A new repository is made on every call, so each load uses the token the manager
            // holds at that moment.
            var ansiomerkkiRepo = new AnsiomerkkiWebRepository(Asetukset.WebApiUrl, this.authManager.AuthenticationToken);

            var response = await ansiomerkkiRepo.HaeAnsiomerkit(tahoId);
            if (response.StatusCode == ApiResultStatusCode.Success)
            {
                // Icon and date text are set on the new collection before it is assigned, so
                // bindings receive finished items in one property change.
                var resultCollection = new ObservableCollection<AnsiomerkkiTieto>(response.Result);
                foreach (var ansiomerkki in resultCollection)
                {
                    ansiomerkki.Icon = Asetukset.Tekstit.IconAnsiomerkki;
                    // A null Myonnettypvm leaves just the label and a trailing space; otherwise
                    // the dd.MM.yyyy pattern gives a zero-padded day and month with a four-digit
                    // year.
                    ansiomerkki.MyonnettupvmTxt = Asetukset.Tekstit.Myonnetty + " " +
                       (ansiomerkki.Myonnettypvm == null ? "" : ansiomerkki.Myonnettypvm.Value.ToString("dd.MM.yyyy"));
                }
                Ansiomerkit = resultCollection;
            }
            // Ei ansiomerkkejä
            if (Ansiomerkit == null || Ansiomerkit.Count == 0)
            {
                Virheviesti = Asetukset.Tekstit.EiAnsiomerkkitietojaNaytettavissa;
                IsError = true;
            }

            IsBusy = false;
        }
    }
}
