/*
 * Loads an RSS feed once into RssCollection for a news list page. LueRSS checks the network
 * connection and reads the feed at the URL given to the constructor. It maps each item to an
 * Uutinen, sorts by date in the direction chosen at construction, optionally keeps only recent
 * months, and wraps each result in a UutinenViewModel. Failures set IsError and a localized
 * Virheviesti instead of throwing. DataLoaded makes later calls return at once, even after a
 * failure.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KT.Utils.Mobile.Feed.RSS;

namespace KiltaMobiili.ViewModels
{
    public class RSSPageViewModel : ViewModelBase
    {
        private readonly string _feedUrl;
        private readonly bool _ascending;
        /// <summary>
        /// Zero turns off the date filter; any other value keeps only items from that many months
        /// back.
        /// </summary>
        private readonly int _takeLastMonths;

        private string virheviesti;
        private bool isError;
        private ObservableCollection<UutinenViewModel> rssCollection;
        
        public RSSPageViewModel(string feedUrl, bool ascending, int takeLastMonths)
        {
            this._feedUrl = feedUrl;
            this._ascending = ascending;
            this._takeLastMonths = takeLastMonths;
        }
        
        // override this property for setting color for the listview
        // until DIRECT binding to page properties work on view 
        public virtual bool IsBoldedAndLargeFont
        {
            get
            {
                return false;
            }
        }
        
        
        public string Virheviesti
        {
            get
            {
                return virheviesti;
            }
            set
            {
                virheviesti = value;
                OnPropertyChanged("Virheviesti");
            }
        }
        

        public bool IsError
        {
            get
            {
                return isError;
            }
            set
            {
                isError = value;
                OnPropertyChanged("IsError");
            }
        }
        
        public ObservableCollection<UutinenViewModel> RssCollection
        {
            get
            {
                return rssCollection;
            }
            set
            {
                rssCollection = value;
                OnPropertyChanged("RssCollection");
            }
        }
        
        public bool DataLoaded { get; set; }
        
        public virtual async Task LueRSS()
        {
            // DataLoaded is set true at the end of every path, both error paths included, so a
            // failed load is not retried until something resets it.
            if (DataLoaded) return;
            IsBusy = true;
            var nwHelper = new NetworkHelper(); 
            if (nwHelper.IsConnectionAvailable())
            {
                var rssReader = new KT.Utils.Mobile.Feed.RSS.RSSReader();
                try
                {
                    var feed = await rssReader.ReadFeedAsync(_feedUrl, false);
                    // The query is deferred and runs only when the collection is built inside the
                    // try, so errors raised while enumerating are still caught below.
                    var lista = feed.Channel.Items.Select(x =>
                        new Uutinen
                        {
                            Otsikko = x.Title,
                            Pvm = x.PubDate,
                            Linkki = x.Link
                        });
                    lista = _ascending ? lista.OrderBy(a => a.Pvm) : lista.OrderByDescending(a => a.Pvm);

                    if (_takeLastMonths != 0)
                    {
                        // Example: with 3, an item is kept when its Pvm is on or after the current
                        // time minus three months. DateTime.Now is read again for each item as the
                        // query runs.
                        lista = lista.Where(x => x.Pvm >= DateTime.Now.AddMonths(-_takeLastMonths));
                    }

                    RssCollection = new ObservableCollection<UutinenViewModel>(lista.Select(u => new UutinenViewModel(u)));
                }
                catch (Exception)
                {
                    IsError = true;
                    Virheviesti = LanguageManager.Messages.UutissyotteidenHakuEpaonnistui;
                }
            }
            else
            {
                IsError = true;
                Virheviesti = LanguageManager.Messages.UutissyotteitaEiVoidaNayttaa;
            }
            DataLoaded = true;
            IsBusy = false;
        }
    }
}
