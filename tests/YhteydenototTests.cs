/*
 * Drives Evdanor's contact-request pages on a logged-in phone and checks three things: what the
 * screen shows, what the server store records, and which addresses reach the browser. Pages are
 * opened with the PageManagerEvdanor getters through the harness's Avaa. Each browser check counts
 * Xamarin.Essentials.Browser.Opened before a tap and then waits for the entry at that index. The
 * reply and new-request buttons are expected to open a sign-in address that ends with the phone's
 * current access token. One test empties the server's sessions to reach the page's error state.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidPhone;
using Evdanor.AppComponents;
using KiltaMobiili.AppComponents;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// Evdanor's member affairs, employment affairs and their conversations: each getter
    /// of PageManagerEvdanor pushed on a logged-in Evdanor, against the server stand-in.
    /// </summary>
    public class YhteydenototTests
    {
        /// <summary>Evdanor seed member with no contact requests (Liisa Laine).</summary>
        const string JasenIlmanYhteydenottoja = "100103", SalasanaIlmanYhteydenottoja = "lintu103";

        /// <summary>
        /// Reads the access token string from the auth manager in KiltaAppContext. The expected
        /// browser addresses end with it.
        /// </summary>
        static string Token(Phone phone) =>
            phone.Invoke(() => KiltaAppContext.Current.KiltaAuthenticationManager.AuthenticationToken.Data);

        /// <summary>The addresses opened in the browser after the first <paramref name="ohita"/>.</summary>
        static string OdotaAvattu(int ohita)
        {
            // Polls every 50 ms for up to 10 seconds and returns the entry at index ohita. With
            // two addresses opened before a tap and ohita 2, it returns Opened[2], the first one
            // the tap added.
            var end = DateTime.UtcNow.AddSeconds(10);
            while (true)
            {
                // Browser.Opened is read under a lock on the list itself.
                lock (Xamarin.Essentials.Browser.Opened)
                {
                    if (Xamarin.Essentials.Browser.Opened.Count > ohita)
                        return Xamarin.Essentials.Browser.Opened[ohita];
                }
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("no address was opened in the browser");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Counts the browser openings so far. A test reads this before a tap and passes it to
        /// OdotaAvattu.
        /// </summary>
        static int Avattuja()
        {
            lock (Xamarin.Essentials.Browser.Opened)
                return Xamarin.Essentials.Browser.Opened.Count;
        }

        [Fact]
        public async Task Jasenasiat_NayttaaJasenenJasenasiat()
        {
            var phone = await Harness.LoginEvdanor();
            Avaa(phone, PageManagerEvdanor.GetJasenasiatPage);
            phone.WaitForPage("Jasenasiat");

            var ruutu = phone.WaitFor("Osoitteenmuutos");
            Assert.Contains("Yhteydenotto: Jäsenasia", ruutu);
            // The request's date, three days back, shows in dd.MM.yyyy form.
            Assert.Contains(DateTime.Today.AddDays(-3).ToString("dd.MM.yyyy"), ruutu);
            // The employment affair of the same member is not listed here.
            Assert.DoesNotContain("Lomarahan maksu", ruutu);
        }

        [Fact]
        public async Task Tyosuhdeasiat_NayttaaJasenenTyosuhdeasiat()
        {
            var phone = await Harness.LoginEvdanor();
            Avaa(phone, PageManagerEvdanor.GetTyosuhdeasiatPage);
            phone.WaitForPage("Tyosuhdeasiat");

            var ruutu = phone.WaitFor("Lomarahan maksu");
            Assert.Contains("Yhteydenotto: Työsuhdeasia", ruutu);
            // An answered request carries a "Vastattu:" line, and its date is 18 days back.
            Assert.Contains("Vastattu:", ruutu);
            Assert.Contains(DateTime.Today.AddDays(-18).ToString("dd.MM.yyyy"), ruutu);
            Assert.DoesNotContain("Osoitteenmuutos", ruutu);
        }

        [Fact]
        public async Task JasenellaEiYhteydenottoja_TyhjaTilaMolemmillaSivuilla()
        {
            // Logs in as the seed member who has no contact requests.
            var phone = await Harness.LoginEvdanor(JasenIlmanYhteydenottoja, SalasanaIlmanYhteydenottoja);

            Avaa(phone, PageManagerEvdanor.GetJasenasiatPage);
            phone.WaitForPage("Jasenasiat");
            // Both pages show the empty-state text together with the hint to create a new request
            // from above.
            Assert.Contains("Luo uusi ylempää", phone.WaitFor("Ei aiempia yhteydenottoja"));

            // Returns to the front page before the other getter is pushed.
            phone.Back();
            Avaa(phone, PageManagerEvdanor.GetTyosuhdeasiatPage);
            phone.WaitForPage("Tyosuhdeasiat");
            Assert.Contains("Luo uusi ylempää", phone.WaitFor("Ei aiempia yhteydenottoja"));
        }

        [Fact]
        public async Task Keskustelu_AvautuuKortistaJaNayttaaKysymyksetJaVastaukset()
        {
            var phone = await Harness.LoginEvdanor();
            Avaa(phone, PageManagerEvdanor.GetTyosuhdeasiatPage);
            phone.WaitForPage("Tyosuhdeasiat");
            phone.WaitFor("Lomarahan maksu");

            // Each request card has an Avaa button that opens its conversation.
            phone.Tap("Avaa");
            phone.WaitForPage("YhteydenottoKeskustelu");
            var ruutu = phone.WaitFor("Selvitämme asian työnantajan kanssa.");
            // The page's title line in the screen dump, with the back marker before the title.
            Assert.Contains("=== < Lomarahan maksu ===", ruutu);
            // The member's question ("Sinä:") comes before the union's answer ("Evdanor:").
            int kysymys = ruutu.IndexOf("Sinä:"), vastaus = ruutu.IndexOf("Evdanor:");
            // The member's line must exist and the union's must come after it.
            Assert.True(kysymys >= 0 && vastaus > kysymys, ruutu);
            Assert.True(ruutu.IndexOf("Lomarahaa ei maksettu kesäkuussa.") < ruutu.IndexOf("Selvitämme asian"), ruutu);

            // Opening the conversation read its new messages on the server.
            lock (Harness.Store)
                Assert.False(Harness.Store.Yhteydenotot.Single(x => x.Id == 1).LoytyyUusiaViesteja);
        }

        [Fact]
        public async Task Vastaa_AvaaKeskustelunOsoitteenSelaimeen()
        {
            var phone = await Harness.LoginEvdanor();
            Avaa(phone, PageManagerEvdanor.GetTyosuhdeasiatPage);
            phone.WaitFor("Lomarahan maksu");
            phone.Tap("Avaa");
            phone.WaitFor("Selvitämme asian");

            // chatid 1 and queueid 2 are those of the seeded employment request.
            int ennen = Avattuja();
            phone.Tap("VASTAA");
            Assert.Equal($"https://kilta.union.example/kirjaudu.aspx?source=mobiili&requestpage=qa&chatid=1&queueid=2&token={Token(phone)}", OdotaAvattu(ennen));
        }

        [Fact]
        public async Task UusiYhteydenotto_AvaaLomakkeenOsoitteenSelaimeen()
        {
            var phone = await Harness.LoginEvdanor();
            Avaa(phone, PageManagerEvdanor.GetJasenasiatPage);
            phone.WaitFor("Osoitteenmuutos");
            int ennen = Avattuja();
            phone.Tap("UUSI YHTEYDENOTTO");
            // A member-affairs request opens the contactformjasen form.
            Assert.Equal($"https://kilta.union.example/kirjaudu.aspx?source=mobiili&requestpage=contactformjasen&token={Token(phone)}", OdotaAvattu(ennen));

            phone.Back();
            Avaa(phone, PageManagerEvdanor.GetTyosuhdeasiatPage);
            phone.WaitFor("Lomarahan maksu");
            phone.Tap("UUSI YHTEYDENOTTO");
            // The first tap already added one address, so the next one is at index ennen + 1.
            Assert.Equal($"https://kilta.union.example/kirjaudu.aspx?source=mobiili&requestpage=contactformtyosuhde&token={Token(phone)}", OdotaAvattu(ennen + 1));
        }

        [Fact]
        public async Task PalvelinHylkaaIstunnon_VirhetilaNaytetaan()
        {
            var phone = await Harness.LoginEvdanor();
            var store = Harness.Store;
            lock (store)
            {
                // The server forgets every session: the list request answers 401 and the refresh fails.
                store.Tokenit.Clear();
                store.RefreshTokenit.Clear();
            }

            Avaa(phone, PageManagerEvdanor.GetJasenasiatPage);
            phone.WaitForPage("Jasenasiat");
            // The error text shows instead of either the list or the empty-state text.
            var ruutu = phone.WaitFor("Jokin meni vikaan");
            Assert.DoesNotContain("Osoitteenmuutos", ruutu);
            Assert.DoesNotContain("Ei aiempia yhteydenottoja", ruutu);
        }
    }
}
