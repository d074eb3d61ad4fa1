// News (Evdanor's own feed and RSS 2.0), events from the server, sign-up (Evdanor's quick
// sign-up, Garvivel's sign-up form), adding an event to the calendar and its address's map link.
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidPhone;
using KiltaMobiili.Language;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// Each test logs in through the harness and drives the app by visible texts, page names and
    /// control names. It then checks the screen text, the launcher's opened addresses or the server
    /// store.
    /// </summary>
    public class UutisetJaTapahtumatTests
    {
        /// <summary>
        /// Reads the current language's labels inside phone.Invoke, so the tests tap and wait for
        /// the same texts the app shows rather than fixed strings.
        /// </summary>
        static Labels Tekstit(Phone phone) => phone.Invoke(() => LanguageManager.Labels);

        /// <summary>Waits until the launcher has opened the address.</summary>
        internal static void OdotaAvattu(string osoite) =>
            Odota(() => { lock (Xamarin.Essentials.Launcher.Opened) return Xamarin.Essentials.Launcher.Opened.Contains(osoite); }, 5);

        /// <summary>
        /// Evdanor's front page has an Uutiset ja tapahtumat entry whose first tab lists the items
        /// of the own news feed.
        /// </summary>
        [Fact]
        public async Task Evdanor_UutisetOmastaSyotteestaJaUutinenAvautuu()
        {
            var phone = await Harness.LoginEvdanor();

            phone.Tap("Uutiset ja tapahtumat");
            phone.WaitForPage("UutisetJaTapahtumat");
            var ruutu = phone.WaitFor("Palkankorotukset sovittu");
            // The screen text puts the selected tab in brackets, as the contacts tests show with
            // "[Luottamusmiehet]". This checks that the news tab is the one open first.
            Assert.Contains("[Uutiset]", ruutu);
            Assert.Contains("Uusi jäsenetu: Hotelli Aurora", ruutu);

            // Tapping a news item opens its link through the launcher, not a page inside the app.
            phone.Tap("Palkankorotukset sovittu");
            OdotaAvattu("https://www.member-union.example/fi/uutiset/palkankorotukset");
        }

        [Fact]
        public async Task Evdanor_SyoteJotaEiVoiLukea_ViestiNakyy()
        {
            var phone = await Harness.LoginEvdanor();
            // The original feed address is kept so that the finally block can put it back for the
            // other tests.
            var syote = Environment.GetEnvironmentVariable("KILTA_FEED_URL");
            // The variable is set after login, so this test relies on the feed address being read
            // when the news page loads. Port 1 on loopback is expected to have no feed behind it,
            // which makes the read fail.
            Environment.SetEnvironmentVariable("KILTA_FEED_URL", "http://127.0.0.1:1/feed/");
            try
            {
                phone.Tap("Uutiset ja tapahtumat");
                // The failure message is looked up in LanguageManager.Messages, so the wait
                // matches the app's current language.
                phone.WaitFor(phone.Invoke(() => LanguageManager.Messages.UutissyotteidenHakuEpaonnistui));
            }
            finally
            {
                Environment.SetEnvironmentVariable("KILTA_FEED_URL", syote);
            }
        }

        [Fact]
        public async Task Rss2Syote_YhdistyksenUutisetLuetaanJaUutinenAvautuu()
        {
            var phone = await Harness.LoginEvdanor();

            // Pushes an RSSPage straight onto the navigation stack with a feed path on the harness
            // server and a title, without going through the menus.
            phone.Invoke(() => phone.App.MainPage.Navigation.PushAsync(new KiltaMobiili.Views.RSSPage(Harness.Server.FeedUrl + "helsinki/rss.xml", "Helsinki")));
            var ruutu = phone.WaitFor("Syyskokous lähestyy");
            // The feed item is dated five days before today and is shown in dd.MM.yyyy form.
            Assert.Contains(DateTime.Today.AddDays(-5).ToString("dd.MM.yyyy"), ruutu);
            // Order is checked by the position of the two texts in the screen dump. The whole
            // screen is passed as the message, so a failure shows it.
            Assert.True(ruutu.IndexOf("Palkankorotukset sovittu") < ruutu.IndexOf("Syyskokous lähestyy"), ruutu);

            phone.Tap("Syyskokous lähestyy");
            OdotaAvattu("https://www.member-union.example/fi/uutiset/syyskokous");
        }

        [Fact]
        public async Task Uutissivu_JasenyysIlmanYhdistystaOhitetaan()
        {
            var phone = await Harness.LoginEvdanor();
            // A membership that points at association 999. The news page is expected to pass over
            // it instead of failing.
            var jasenyys = new KiltaMobiili.BLL.Jasenyys { Id = 99, JasenId = 101, JasenyhdistysId = 999, Alkupvm = new DateTime(2000, 1, 1) };
            try
            {
                // Also gives association 2 an RSS address, so that the page gets a tab for the
                // Helsinki branch.
                Palvelimella(s => { s.Jasenyydet.Add(jasenyys); s.Taho(2).RSS = Harness.Server.FeedUrl + "helsinki/rss.xml"; });
                Avaa(phone, pm => pm.GetNewsPage());
                phone.WaitForPage("UutisetTabbed");
                phone.WaitFor("[Jäsenliiton Helsingin osasto]");
                // No error may be recorded while the page handles the membership with the unknown
                // association.
                Assert.Empty(phone.Errors);
            }
            finally
            {
                // Removes the extra membership and the feed address, so that other tests see the
                // seed data.
                Palvelimella(s => { s.Jasenyydet.Remove(jasenyys); s.Taho(2).RSS = null; });
            }
        }

        [Fact]
        public async Task Evdanor_TapahtumatPalvelimeltaJaTiedotAvautuvat()
        {
            var phone = await Harness.LoginEvdanor();
            phone.Tap("Uutiset ja tapahtumat");
            phone.WaitForPage("UutisetJaTapahtumat");
            // The events tab is found by its localized label.
            phone.Tap(Tekstit(phone).Tapahtumat);

            var ruutu = phone.WaitFor("Kesäpäivät");
            Assert.Contains("Syyskokous", ruutu);
            // Ajoneuvonäyttely is the event the Garvivel member sees, so it must not appear in the
            // Evdanor member's list.
            Assert.DoesNotContain("Ajoneuvonäyttely", ruutu);

            phone.Tap("Syyskokous");
            phone.WaitForPage("Tapahtumatiedot");
            // The detail page shows both the place name and the street address of the event.
            ruutu = phone.WaitFor("Jäsentalo");
            Assert.Contains("Osastokuja 2, 00500 Helsinki", ruutu);
        }

        [Fact]
        public async Task Evdanor_PikailmoittautuminenTallentuuJaPeruuntuu()
        {
            var phone = await Harness.LoginEvdanor();
            await AvaaTapahtuma(phone, "Syyskokous");
            // In the screen dump, "[ ]" marks an unchecked checkbox and "[x]" a checked one.
            phone.WaitFor("[ ] chkIlmoittaudu");

            phone.Tap("chkIlmoittaudu");
            // Waits until the server store has a sign-up that is not cancelled, by person 101 to
            // event 1.
            Odota(() => Ilmoittautuminen(101, 1) != null, 5);
            phone.WaitFor("[x] chkIlmoittaudu");

            // The box is disabled until the page has fetched the saved sign-up.
            phone.TapWhenEnabled("chkIlmoittaudu");
            // Cancelling either marks the row Perunut or removes it. Ilmoittautuminen returns null
            // in both cases.
            Odota(() => Ilmoittautuminen(101, 1) == null, 5);
            phone.WaitFor("[ ] chkIlmoittaudu");
        }

        [Fact]
        public async Task Garvivel_IlmoittautuminenLomakkeellaTallentuuJaSivuNayttaaSen()
        {
            var phone = await Harness.LoginGarvivel();
            // Garvivel's menu items are in upper case and lead straight to the event list.
            phone.Tap("TAPAHTUMAT");
            phone.WaitFor("Ajoneuvonäyttely");
            phone.Tap("Ajoneuvonäyttely");
            phone.WaitForPage("Tapahtumatiedot");
            var tekstit = Tekstit(phone);
            // In the screen dump a button shows as its text in square brackets.
            phone.WaitFor("[ " + tekstit.IlmoittauduTapahtumaan + " ]");
            phone.Tap(tekstit.IlmoittauduTapahtumaan);
            phone.WaitForPage("TapahtumailmoittautuminenEdit");
            phone.Type("txtLisatiedot", "Pakettiauto");
            phone.Tap("btnTallenna");
            phone.WaitFor(tekstit.TiedotTallennettu);
            // The saved-data alert is closed with the localized Ok, which returns the app to the
            // details page.
            phone.Answer(tekstit.Ok);

            phone.WaitForPage("Tapahtumatiedot");
            // The text typed on the form reaches the server as the sign-up's Info, for person 201
            // and event 3.
            Assert.Equal("Pakettiauto", Ilmoittautuminen(201, 3)?.Info);
            // A sign-up that can't be edited leaves no sign-up button.
            Odota(() => !phone.Screen().Contains(tekstit.IlmoittauduTapahtumaan), 5);
        }

        [Fact]
        public async Task Tapahtuma_KalenteriinLupaKysytaanJaOsoiteAvaaKartan()
        {
            var phone = await Harness.LoginEvdanor();
            await AvaaTapahtuma(phone, "Syyskokous");
            // Events already added are counted, so that Skip picks out only the one this tap adds.
            int lisattyja = Plugin.Calendars.CalendarsImplementation.Events.Count;

            phone.Tap(Tekstit(phone).LisaaKalenteriin);
            phone.WaitFor(Tekstit(phone).KalenterimerkintaLisatty);
            var tapahtuma = Plugin.Calendars.CalendarsImplementation.Events.Skip(lisattyja).Single().Event;
            Assert.Equal("Syyskokous", tapahtuma.Name);
            // The event starts 21 days from today at 18:00, and that start is copied into the
            // calendar entry.
            Assert.Equal(DateTime.Today.AddDays(21).AddHours(18), tapahtuma.Start);
            Assert.Equal("Jäsentalo", tapahtuma.Location);
            // The phone's event log must show a calendar permission request. The match on
            // "ermission" covers both "Permission" and "permission".
            Assert.Contains(phone.Events, e => e.Contains("Calendar", StringComparison.OrdinalIgnoreCase) && e.Contains("ermission"));
            phone.Answer(Tekstit(phone).Ok);

            phone.Tap("lblOsoite");
            // The address goes into the query of a geo: URI, escaped. For example, each space
            // becomes %20 and the comma becomes %2C.
            OdotaAvattu("geo:0,0?q=" + Uri.EscapeDataString("Osastokuja 2, 00500 Helsinki"));
        }

        /// <summary>
        /// Goes from the front page through the events tab to the named event's details page. Every
        /// step is synchronous, and the returned task is already complete.
        /// </summary>
        static async Task AvaaTapahtuma(Phone phone, string nimi)
        {
            phone.Tap("Uutiset ja tapahtumat");
            phone.WaitForPage("UutisetJaTapahtumat");
            phone.Tap(Tekstit(phone).Tapahtumat);
            phone.WaitFor(nimi);
            phone.Tap(nimi);
            phone.WaitForPage("Tapahtumatiedot");
            await Task.CompletedTask;
        }

        /// <summary>The member's sign-up to the event on the server, when not cancelled.</summary>
        static KiltaMobiili.BLL.Tapahtumailmoittautuminen Ilmoittautuminen(int tahoId, int tapahtumaId)
        {
            // Locks the same Store object the other tests lock. The tahoId argument is matched
            // against HenkiloId. LastOrDefault picks the newest matching row, so a sign-up made
            // again after a cancel is the one found.
            lock (Harness.Store)
                return Harness.Store.Ilmoittautumiset.LastOrDefault(x => x.HenkiloId == tahoId && x.TilaisuusId == tapahtumaId && !x.Perunut.HasValue);
        }
    }
}
