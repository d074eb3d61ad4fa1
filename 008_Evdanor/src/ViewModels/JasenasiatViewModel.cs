/*
 * Loads the signed-in member's member-matter contacts from the web API and exposes them as a
 * bindable list with an empty or error state. LoadData sets IsBusy, fetches with the current
 * token, and then replaces the list, clears it or flags an error. It sets DataLoaded on every
 * path, so callers can tell the attempt finished.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using KiltaMobiili.WebApi;
using System.Collections.ObjectModel;
using System.Linq;
using EmptyViewTemplateState = KiltaMobiili.BLL.EmptyViewTemplateState;

namespace Evdanor.ViewModels
{
    public class JasenasiatViewModel : ViewModelBase
    {
        private readonly KiltaAuthenticationManager _authManager;
        private EmptyViewTemplateState _templateState;

        private ObservableCollection<YhteydenottoViewModel> jasenasiaItems;
        public bool DataLoaded { get; set; } = false;

        public JasenasiatViewModel(KiltaAuthenticationManager authManager)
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

        /// <summary>
        /// The getter creates the collection lazily, so a binding or the Clear in LoadData never
        /// sees null.
        /// </summary>
        public ObservableCollection<YhteydenottoViewModel> JasenasiaItems
        {
            get
            {
                if (jasenasiaItems == null)
                {
                    jasenasiaItems = new ObservableCollection<YhteydenottoViewModel>();
                }
                return jasenasiaItems;
            }
            set
            {
                jasenasiaItems = value;
                OnPropertyChanged(nameof(JasenasiaItems));
            }
        }

        /// <summary>
        /// Because this is async void, callers cannot await it. They rely on DataLoaded and IsBusy,
        /// which are set only after the request returns.
        /// </summary>
        public async void LoadData()
        {
            IsBusy = true;

            // A new repository is created on each call, so it uses whatever token the auth manager
            // holds at that moment.
            var repo = new YhteydenottoWebRepository(Asetukset.WebApiUrl, _authManager.AuthenticationToken);
            var result = await repo.GetAllJasenasiat();

            if (result.StatusCode == ApiResultStatusCode.OK)
            {
                if (result.Result.Any())
                {
                    // Replacing the whole collection raises a single JasenasiaItems change instead
                    // of one per item. TemplateState is left at its previous value on success.
                    JasenasiaItems = new ObservableCollection<YhteydenottoViewModel>(result.Result.Select(x => new YhteydenottoViewModel(x, YhteydenottoAsia.Jasenasia)));
                }
                else
                {
                    // Clear empties the existing instance rather than assigning a new one, so no
                    // JasenasiaItems change is raised here.
                    JasenasiaItems.Clear();
                    TemplateState = EmptyViewTemplateState.Empty;
                }
            }
            else
            {
                // On any non-OK status the current items stay as they were, and only the template
                // switches to the error view.
                TemplateState = EmptyViewTemplateState.Error;
            }
            DataLoaded = true;
            IsBusy = false;
        }
    }
}
