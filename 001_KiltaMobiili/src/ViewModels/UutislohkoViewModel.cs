/*
 * Runs a rotating news strip on a page. The newest items of an RSS feed are shown two at a time in
 * Uutinen1 and Uutinen2, advanced on a Xamarin.Forms device timer. LataaUutislohkonUutiset reads
 * the feed once, caches it in uutiset, builds the loop and starts the timer if none is running.
 * newsTimerEnabled and timerRunning are shared between that method, the timer callback and
 * StopTimer, which together decide when the timer stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.Views;
using KT.Utils.Mobile;
using KT.Utils.Mobile.Feed.RSS;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels
{
    public class UutislohkoViewModel : ViewModelBase
    {
        private IEnumerable<Uutinen> uutiset;
        private LoopingList<Uutinen> uutisetLoop;
        private bool newsTimerEnabled;
        private bool timerRunning;
        private readonly Page page;
        
        private string uutinen1;
        private string uutinen2;
        private string uutinen3;
        
        public UutislohkoViewModel(Page page)
        {
            // Defaults: up to 10 items, a change every 8000 ms (8 seconds) and a maximum length of
            // 42.
            this.NaytettavienUutistenLkm = 10;
            this.UutistenVaihtonopeus = 8000;
            this.UutisenMaxPituus = 42;
            this.page = page;
        }
        
        public int NaytettavienUutistenLkm { get; set; }
        public int UutistenVaihtonopeus { get; set; }
        public int UutisenMaxPituus { get; set; }

        public string Uutinen1
        {
            get { return uutinen1; }
            set { uutinen1 = value; OnPropertyChanged("Uutinen1"); }
        }
        public string Uutinen2
        {
            get { return uutinen2; }
            set { uutinen2 = value; OnPropertyChanged("Uutinen2"); }
        }
        public string Uutinen3
        {
            get { return uutinen3; }
            set { uutinen3 = value; OnPropertyChanged("Uutinen3"); }
        }

        private bool SetNewsMenuItems()
        {
            // Each call takes the next two items from the loop: with items A, B, C the first tick
            // shows A and B, and the next one starts at C.
            var uutinen1 = uutisetLoop.GetNextItem();
            Uutinen1 = uutinen1.Otsikko;
            var uutinen2 = uutisetLoop.GetNextItem();
            Uutinen2 = uutinen2.Otsikko;

            // Returning false stops the device timer, and timerRunning is cleared first so a later
            // load can start a new one. StopTimer acts only through this check, so the strip stops
            // at the next tick.
            if (!newsTimerEnabled)
            {
                timerRunning = false;
            }
            return newsTimerEnabled;
        }

        private string ShortenText(string text, int maxLength)
        {
            if (text.Length - 3 > maxLength)
            {
                return text.Substring(0, maxLength) + "...";
            }

            return text;
        }

        public async Task LataaUutislohkonUutiset(string rssUrl)
        {
            // The feed is read only while uutiset is null; a failed read leaves it null, so the
            // next call tries again.
            if (uutiset == null)
            {
                uutiset = await LueUutisetRSS(rssUrl);
            }

            if (uutiset != null && uutiset.Any())
            {
                // The loop is rebuilt on every call, so a timer that is already running picks up
                // the new items at its next tick.
                uutisetLoop = new LoopingList<Uutinen>(uutiset.Take(NaytettavienUutistenLkm));
                newsTimerEnabled = true;
                SetNewsMenuItems();
                if (!timerRunning)
                {
                    timerRunning = true;
                    Device.StartTimer(TimeSpan.FromMilliseconds(UutistenVaihtonopeus), SetNewsMenuItems);
                }
            }
            else
            {
                newsTimerEnabled = false;
            }
        }

        private async Task<IEnumerable<Uutinen>> LueUutisetRSS(string url)
        {
            // Stays null when there is no connection or the read throws.
            IEnumerable<Uutinen> result = null;
            var nwHelper = new NetworkHelper();
            if (nwHelper.IsConnectionAvailable())
            {
                var rssReader = new RSSReader();
                RSSFeed feed = null;

                try
                {
                    feed = await rssReader.ReadFeedAsync(url, false);
                    result = feed.Channel.Items.OrderByDescending(a => a.PubDate).Select(x => new Uutinen
                    {
                        Otsikko = x.Title,
                        Pvm = x.PubDate,
                        Linkki = x.Link
                    });
                }
                catch (Exception)
                {
                }
            }

            return result;
        }

        public void StopTimer()
        {
            newsTimerEnabled = false;
        }

        public Command NewsTapCommand
        {
            // Each read returns a new Command that pushes a UutisetTabbed page onto the page's
            // navigation stack.
            get { return new Command(async () => await this.page.Navigation.PushAsync(new UutisetTabbed()));}
        }
    }
}
