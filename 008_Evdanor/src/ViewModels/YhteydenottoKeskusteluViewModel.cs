using KiltaMobiili.AppComponents;
using KiltaMobiili.ViewModels;
using KiltaMobiili.WebApi;
using System.Collections.ObjectModel;
using System.Linq;

namespace Evdanor.ViewModels
{
    /// <summary>
    /// The messages of one contact request, oldest first: the member's questions and the union's
    /// answers.
    /// </summary>
    public class YhteydenottoKeskusteluViewModel : ViewModelBase
    {
        private readonly YhteydenottoViewModel _yhteydenotto;
        private readonly KiltaAuthenticationManager _authManager;
        private ObservableCollection<YhteydenottoViestiViewModel> keskusteluViestit = new ObservableCollection<YhteydenottoViestiViewModel>();

        public YhteydenottoKeskusteluViewModel(YhteydenottoViewModel yhteydenotto, KiltaAuthenticationManager authManager)
        {
            _yhteydenotto = yhteydenotto;
            _authManager = authManager;
        }

        public bool DataLoaded { get; set; } = false;

        public ObservableCollection<YhteydenottoViestiViewModel> KeskusteluViestit
        {
            get { return keskusteluViestit; }
            set
            {
                keskusteluViestit = value;
                OnPropertyChanged(nameof(KeskusteluViestit));
            }
        }

        /// <summary>
        /// async void: the page checks DataLoaded to reload after the member has replied in the
        /// browser. A failed request leaves the list as it was.
        /// </summary>
        public async void LoadData()
        {
            IsBusy = true;

            var repo = new YhteydenottoViestiWebRepository(Asetukset.WebApiUrl, _authManager.AuthenticationToken);
            var result = await repo.GetAllViestit(_yhteydenotto.Id);

            if (result.StatusOk)
            {
                KeskusteluViestit = new ObservableCollection<YhteydenottoViestiViewModel>(result.Result.OrderBy(x => x.Lahetetty).Select(x => new YhteydenottoViestiViewModel(x)));
            }
            DataLoaded = true;
            IsBusy = false;
        }
    }
}
