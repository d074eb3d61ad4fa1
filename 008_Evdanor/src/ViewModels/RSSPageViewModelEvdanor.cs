/*
 * Reads a news RSS feed from the given URL with XmlSerializer into an RSSFeedEvdanor and turns
 * each node into a UutinenViewModel. LueRSS loads at most once per instance, because DataLoaded is
 * set after any attempt. When there is no connection or the download or parse fails, it sets
 * IsError and a matching message instead of throwing.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Evdanor.Models;

namespace Evdanor.ViewModels
{
    public class RSSPageViewModelEvdanor : RSSPageViewModel
    {
        /// <summary>
        /// The URL is kept here because this override does its own reading instead of using the
        /// base loader.
        /// </summary>
        private readonly string _feedUrl;

        public RSSPageViewModelEvdanor(string feedUrl, bool ascending, int takeLastMonths) : base(feedUrl, ascending, takeLastMonths)
        {
            _feedUrl = feedUrl;
        }

        public override bool IsBoldedAndLargeFont => true;

        public override async Task LueRSS()
        {
            // A later call returns at once after an attempt, including a failed one, so nothing is
            // retried on the same instance.
            if (DataLoaded) { return; }

            IsBusy = true;

            var network = new NetworkHelper();

            if (network.IsConnectionAvailable())
            {
                try
                {
                    XmlSerializer RSSDeSerializer = new XmlSerializer(typeof(RSSFeedEvdanor));
                    RSSFeedEvdanor RSS = new RSSFeedEvdanor();

                    // XmlReader.Create with a URL string downloads the feed itself. The using
                    // block closes the reader even if deserialization throws.
                    using (XmlReader xr = XmlReader.Create(_feedUrl))
                    {
                        RSS = (RSSFeedEvdanor)RSSDeSerializer.Deserialize(xr);
                    }

                    // A new collection replaces any earlier one. If an exception occurs partway
                    // through the loop, the items added so far remain.
                    RssCollection = new ObservableCollection<UutinenViewModel>();

                    foreach (var item in RSS.Nodes)
                    {
                        // Each node's Kuva is appended to a fixed site root to form the image URL,
                        // so it is treated as a relative path.
                        RssCollection.Add(new UutinenViewModel(new Uutinen(item.Title, item.Polku, "https://www.jasenliitto.example/" + item.Kuva)));
                    }
                }
                catch (Exception)
                {
                    // Network, XML and deserialization failures all end here with the same generic
                    // message.
                    IsError = true;
                    Virheviesti = LanguageManager.Messages.UutissyotteidenHakuEpaonnistui;
                }
            } else
            {
                IsError = true;
                Virheviesti = LanguageManager.Messages.UutissyotteitaEiVoidaNayttaa;
            }

            DataLoaded = true;
            IsBusy = false;
        }
    }
}
