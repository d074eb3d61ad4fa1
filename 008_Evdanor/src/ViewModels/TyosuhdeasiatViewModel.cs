using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels;
using KiltaMobiili.WebApi;
using System.Collections.ObjectModel;
using System.Linq;
using EmptyViewTemplateState = KiltaMobiili.BLL.EmptyViewTemplateState;

namespace Evdanor.ViewModels
{
    /// <summary>
    /// Lists the employment-affairs contacts (the "edunvalvonta" cases); the mirror of
    /// JasenasiatViewModel. TemplateState tells the view which empty-view variant to show when
    /// there are no items.
    /// </summary>
    public class TyosuhdeasiatViewModel : ViewModelBase
    {
        private readonly KiltaAuthenticationManager _authManager;
        private EmptyViewTemplateState _templateState;

        private ObservableCollection<YhteydenottoViewModel> tyosuhdeasiaItems;
        public bool DataLoaded { get; set; } = false;

        public TyosuhdeasiatViewModel(KiltaAuthenticationManager authManager)
        {
            _authManager = authManager;
        }

        public EmptyViewTemplateState TemplateState
        {
            get { return _templateState; }
            set
            {
                _templateState = value;
                OnPropertyChanged(nameof(TemplateState));
            }
        }

        public ObservableCollection<YhteydenottoViewModel> TyosuhdeasiaItems
        {
            get
            {
                if (tyosuhdeasiaItems == null)
                {
                    tyosuhdeasiaItems = new ObservableCollection<YhteydenottoViewModel>();
                }
                return tyosuhdeasiaItems;
            }
            set
            {
                tyosuhdeasiaItems = value;
                OnPropertyChanged(nameof(TyosuhdeasiaItems));
            }
        }

        /// <summary>
        /// async void like JasenasiatViewModel.LoadData: callers check DataLoaded to tell when
        /// loading has finished.
        /// </summary>
        public async void LoadData()
        {
            IsBusy = true;

            var repo = new YhteydenottoWebRepository(Asetukset.WebApiUrl, _authManager.AuthenticationToken);
            var result = await repo.GetAllEdunvalvonnat();

            if (result.StatusCode == ApiResultStatusCode.OK)
            {
                // An OK result with no rows shows the Empty state; any non-OK status shows Error.
                if (result.Result.Any())
                {
                    TyosuhdeasiaItems = new ObservableCollection<YhteydenottoViewModel>(result.Result.Select(x => new YhteydenottoViewModel(x, YhteydenottoAsia.Tyosuojelu)));
                }
                else
                {
                    TyosuhdeasiaItems.Clear();
                    TemplateState = EmptyViewTemplateState.Empty;
                }
            }
            else
            {
                TemplateState = EmptyViewTemplateState.Error;
            }
            DataLoaded = true;
            IsBusy = false;
        }
    }
}
