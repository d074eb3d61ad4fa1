/*
 * Lists the signed-in user's events for an event list view. LoadData fetches once and shows the
 * busy indicator, while RefreshCommand fetches again under the refresh indicator. Both go through
 * GetData, which calls the repository with the user's token and TahoId. GetData turns each event
 * into a GenericListItem whose Tag keeps the event, and on an empty or failed result sets
 * TemplateState for the empty view.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.Views;
using Xamarin.Forms;
using EmptyViewTemplateState = KiltaMobiili.BLL.EmptyViewTemplateState;

namespace KiltaMobiili.ViewModels
{
    public class TapahtumatViewModel : ViewModelBase
    {
        private readonly KiltaAuthenticationManager _authManager;
        private ObservableCollection<GenericListItem> _tapahtumat;
        private EmptyViewTemplateState _templateState;
        
        public TapahtumatViewModel(KiltaAuthenticationManager authManager)
        {
            _authManager = authManager;
        }

        public virtual ObservableCollection<GenericListItem> Tapahtumat
        {
            // The first read creates and keeps an empty collection without raising change, so
            // bindings never get null.
            get { return _tapahtumat = _tapahtumat ?? new ObservableCollection<GenericListItem>(); }
            set
            {
                _tapahtumat = value;
                OnPropertyChanged("Tapahtumat");
            }
        }

        public EmptyViewTemplateState TemplateState
        {
            get
            {
                return _templateState;
            }
            set
            {
                _templateState = value;
                OnPropertyChanged("TemplateState");
            }
        }

        public bool DataLoaded { get; set; }
        
        public ICommand RefreshCommand
        {
            get
            {
                // A new Command is made on every read; each one runs ReloadData.
                return new Command(async () => await ReloadData());
            }
        }

        private async Task ReloadData()
        {
            IsRefreshing = true;
            await GetData();
            IsRefreshing = false;
        }

        public async Task LoadData()
        {
            // DataLoaded is set after GetData completes, whatever the result, so an error is not
            // fetched again here; RefreshCommand still can fetch again.
            if (DataLoaded) return;
            IsBusy = true;
            await GetData();
            DataLoaded = true;
            IsBusy = false;
        }

        public async Task GetData()
        {
            var items = new ObservableCollection<GenericListItem>();
            var repository = new TapahtumaUnifiedRepository(Asetukset.WebApiUrl, _authManager.AuthenticationToken);
            var apiResult = await repository.HaeTapahtumat(true, _authManager.UserData.TahoId);
            
            // Status OK with rows fills items, OK with no rows sets NoRows, and any other status
            // sets Error. Tapahtumat is replaced in all three cases, so a failed fetch leaves an
            // empty list.
            if (apiResult.StatusCode == ApiResultStatusCode.StatusOk)
            {
                if (apiResult.Result.Any())
                {
                    var labels = LanguageManager.Labels;
                    foreach (var tapahtuma in apiResult.Result)
                    {
                        // An empty place gives no suffix; otherwise the description reads the time
                        // label and the date as dd.MM.yyyy, then " | ", the place label and the
                        // place.
                        string paikkaText = string.IsNullOrEmpty(tapahtuma.Paikka) ? "" : " | " + labels.Paikka + ": " + tapahtuma.Paikka;

                        var listItem = new GenericListItem
                        {
                            Title = tapahtuma.Nimi,
                            Description = $"{labels.Aika}: {tapahtuma.Alkupvm:dd.MM.yyyy}{paikkaText}",
                            DescriptionStyle = Styles.SmallListHeaderStyle,
                            Icon = Asetukset.Tekstit.IconTapahtumat,
                            IconColor = Asetukset.Tyyli.IkoniVari,
                            Tag = tapahtuma
                        };
                        items.Add(listItem);
                    }
                }
                else
                    TemplateState = EmptyViewTemplateState.NoRows;
            }
            else
                TemplateState = EmptyViewTemplateState.Error;
            
            Tapahtumat = items;
        }
    }
}
