/*
 * Loads and exposes the content items for either one category or one parent item. LoadData runs
 * once per instance. When a network connection is available, it first calls LoadFromWeb, which
 * replaces the stored rows for that category or parent with the web API result. It then always
 * reads from the local repository, so offline use shows whatever was last stored. The rows become
 * item view models in Items, or NoData is set when nothing is found.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.WebApi;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace KiltaMobiili.ViewModels
{
    public class MobiilijasenkorttiSisaltosivuViewModel : ViewModelBase
    {
        private ObservableCollection<MobiilijasenkorttiSisaltoViewModel> _items;

        public MobiilijasenkorttiSisaltosivuViewModel(int kategoriaId, int parentId, bool showBusyIndicator = true)
        {
            // Example: (5, 0) selects category 5, (0, 12) selects the children of item 12, and (5,
            // 12) throws. (0, 0) passes this check, but no branch then loads anything, so NoData
            // ends up true.
            if (kategoriaId != 0 && parentId != 0)
                throw new ArgumentException("Aseta vain kategoriaId TAI parentId, ei molempia.");

            _kategoriaId = kategoriaId;
            _parentId = parentId;
            _showBusyIndicator = showBusyIndicator;
        }
        /// <summary>
        /// This is set after the first load and never reset, so later LoadData calls on the same
        /// instance return at once.
        /// </summary>
        private bool dataLoaded;
        private readonly int _kategoriaId;
        private readonly int _parentId;
        private readonly bool _showBusyIndicator;

        public bool NoData
        {
            get { return noData; }
            set
            {
                noData = value;
                OnPropertyChanged("NoData");
            }
        }
        private bool noData;

        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    OnPropertyChanged("Title");
                }
            }
        }
        private string title;

        public string Url
        {
            get { return url; }
            set
            {
                if (url != value)
                {
                    url = value;
                    OnPropertyChanged("Url");
                }
            }
        }
        private string url;
        private string _otsikko;

        public string Otsikko
        {
            get { return _otsikko; }
            set
            {
                if (_otsikko != value)
                {
                    _otsikko = value;
                    OnPropertyChanged("Otsikko");
                }
            }
        }

        public ObservableCollection<MobiilijasenkorttiSisaltoViewModel> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        public override bool IsBusy
        {
            get => base.IsBusy;
            set
            {
                base.IsBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// This flag is independent of IsBusy and changes only when it is set from outside this
        /// class.
        /// </summary>
        private bool busyIndicator;
            
        public bool BusyIndicator
        {
            get => busyIndicator;
            set
            {
                busyIndicator = value;
                OnPropertyChanged("BusyIndicator");
            }
        }

        public async Task LoadData()
        {
            if (dataLoaded) return;

            // No exception handling follows. If the web or local calls throw, IsBusy stays true
            // and dataLoaded stays false, so a later call retries.
            IsBusy = true;

            // When offline, the refresh is skipped and the list comes straight from the local
            // store.
            if (KiltaAppContext.NetworkHelper.IsConnectionAvailable())
            {
                await LoadFromWeb();
            }

            IEnumerable<MobiilijasenkorttiSisalto> data = null;

            // The local read always runs, even after a web fetch, so the displayed list comes from
            // the store that LoadFromWeb just rewrote.
            var repo = new MobiilijasenkorttiSisaltoRepository();
            if (_kategoriaId > 0)
            {
                data = repo.GetByCategoryId(_kategoriaId);
            }
            else if (_parentId > 0)
            {
                data = repo.GetByParentId(_parentId);
            }

            // When the result is empty, Items is left as it was (null on a first load) and only
            // NoData changes.
            if (data != null && data.Any())
            {
                Items = new ObservableCollection<MobiilijasenkorttiSisaltoViewModel>(
                    data.Select(x => new MobiilijasenkorttiSisaltoViewModel(x, _showBusyIndicator)));
            }
            else
            {
                NoData = true;
            }

            // This is marked even when nothing was found, so an empty result is not retried by
            // this instance.
            dataLoaded = true;

            IsBusy = false;
        }

        public async Task LoadFromWeb()
        {
            var repo = new MobiilijasenkorttiSisaltoWebRepository(KiltaAppContext.Asetukset.WebApiUrl, KiltaAppContext.KiltaAuthenticationManager.AuthenticationToken);

            // The result stays null when both ids are zero, so nothing is written locally.
            ApiResult<IEnumerable<MobiilijasenkorttiSisalto>> result = null;
            if (_kategoriaId > 0)
            {
                result = await repo.GetByCategory(_kategoriaId);
            }
            else if (_parentId > 0)
            {
                result = await repo.GetByParent(_parentId);
            }

            // Stored rows are replaced only on a successful response. A failed call leaves the
            // previous local data for LoadData to show.
            if (result != null && result.StatusOk)
            {
                var localRepo = new MobiilijasenkorttiSisaltoRepository();
                if (_kategoriaId > 0)
                {
                    // The old rows are deleted before the new set is written, so items removed on
                    // the server also disappear locally.
                    localRepo.DeleteByCategoryId(_kategoriaId);
                }
                else if (_parentId > 0)
                {
                    localRepo.DeleteByParentId(_parentId);
                }
                localRepo.AddOrUpdateAll(result.Result);
            }
        }
    }
}
