// The front page (Etusivu with its brand subclasses), the member card, the main menu per
// brand, the notices, the toolbar menu (about page, log out).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidPhone;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// Tests of the signed-in front page for both heads: the member card, the brand's menu rows,
    /// the notices, the options menu and logging out, plus unit checks of TrulyObservableCollection
    /// and AnimatedLabel. Tests that change the server's store put it back in finally, because the
    /// server keeps its store from one test to the next.
    /// </summary>
    public class EtusivuTests
    {
        /// <summary>
        /// Waits for the front page of the given type name, then copies its view model's
        /// MainMenuItems into a list on the app's thread through Invoke, so the test can inspect
        /// the rows after the call returns.
        /// </summary>
        static List<MainMenuItem> Valikko(Phone phone, string sivu)
        {
            var etusivu = phone.WaitForPage(sivu);
            return phone.Invoke(() => ((EtusivuViewModel)etusivu.BindingContext).MainMenuItems.ToList());
        }

        /// <summary>
        /// Changes a server-side Taho's first name under the store's lock, which Harness requires
        /// for every read and write of the store.
        /// </summary>
        static void MuutaEtunimi(int tahoId, string etunimi)
        {
            lock (Harness.Store)
            {
                Harness.Store.Taho(tahoId).Etunimi = etunimi;
            }
        }

        /// <summary>
        /// The card text comes from the server: renaming Taho 201 before login makes the new first
        /// name show with the seed surname. Tapping the card turns it to the back, which shows the
        /// member number wrapped in asterisks instead of the name, and a second tap turns it to the
        /// front again.
        /// </summary>
        [Fact]
        public async Task Garvivel_KortinTekstiPalvelimeltaJaViivakoodiTakapuolella()
        {
            MuutaEtunimi(201, "Kaarlo");
            // The finally puts the seed first name back even when an assertion fails, so the store
            // that later tests share holds the seed name again.
            try
            {
                var phone = await Harness.LoginGarvivel();

                var ruutu = phone.WaitFor("Kaarlo Kuljettaja");
                Assert.Contains("Toimihenkilö", ruutu);
                Assert.Contains("Jäsennumero: 200201", ruutu);
                // Before any tap, the front shows the member number only in its plain form, not in
                // the asterisk form used on the back.
                Assert.DoesNotContain("*200201*", ruutu);

                phone.Tap("jasenkortti");
                // The back replaces the front: once the asterisk form shows, the name is no longer
                // on the screen.
                Assert.DoesNotContain("Kaarlo Kuljettaja", phone.WaitFor("*200201*"));
                phone.Tap("jasenkortti");
                phone.WaitFor("Kaarlo Kuljettaja");
            }
            finally
            {
                MuutaEtunimi(201, "Kalle");
            }
        }

        /// <summary>
        /// Garvivel's menu has five rows in a fixed order, with events where a news row would be
        /// and no notice row. Each row's identifier is an AppSection name, and each title must show
        /// on the screen.
        /// </summary>
        [Fact]
        public async Task Garvivel_ValikkoTapahtumillaIlmanUutisia()
        {
            var phone = await Harness.LoginGarvivel();

            var valikko = Valikko(phone, "EtusivuGarvivel");
            // ItemIdentifier holds the AppSection's enum name, so the expected sections are turned
            // into strings before the ordered comparison.
            Assert.Equal(new[] { AppSection.MembershipInfo, AppSection.Discounts, AppSection.AssociationBenefits, AppSection.NewsAndEvents, AppSection.ContactInfo }
                .Select(x => x.ToString()), valikko.Select(x => x.ItemIdentifier));
            Assert.Equal(new[] { "JÄSENTIEDOT", "ALUEELLISET EDUT", "YHDISTYKSEN EDUT", "TAPAHTUMAT", "YHTEYSTIEDOT" }, valikko.Select(x => x.Otsikko));
            var ruutu = phone.Screen();
            // The screen text is passed as the failure message, which makes a missing title easy
            // to find.
            Assert.True(valikko.All(x => ruutu.Contains(x.Otsikko)), ruutu);

            // Tapping a row's title opens its page; the events row leads to Tapahtumat.
            phone.Tap("TAPAHTUMAT");
            phone.WaitForPage("Tapahtumat");
        }

        /// <summary>
        /// The server's notice comes first in the menu as an AppSection.Huomio row, ahead of the
        /// rows the brand's settings choose. The card shows the member's name and the string HKI-01
        /// from the server.
        /// </summary>
        [Fact]
        public async Task Evdanor_ValikkoAsetustenMukaanJaHuomioPalvelimelta()
        {
            var phone = await Harness.LoginEvdanor();

            // Waiting for the notice title first makes sure the screen read here already contains
            // the server's notice.
            var ruutu = phone.WaitFor("Huoltokatko");
            Assert.Contains("Maija Meikäläinen", ruutu);
            Assert.Contains("HKI-01", ruutu);
            var valikko = Valikko(phone, "EtusivuEvdanor");
            Assert.Equal(new[] { AppSection.Huomio, AppSection.MembershipInfo, AppSection.AssociationBenefits, AppSection.NewsAndEvents, AppSection.MembershipFee,
                    AppSection.Messages, AppSection.ContactInfo, AppSection.ShareApp, AppSection.SuositteleJasenyytta, AppSection.LisaaUusiJasen }
                .Select(x => x.ToString()), valikko.Select(x => x.ItemIdentifier));
            Assert.True(valikko.All(x => ruutu.Contains(x.Otsikko)), ruutu);
        }

        /// <summary>
        /// Reads the three choice texts from the brand's language content on the app thread, then
        /// follows each menu choice to the share or launch request it makes, with the signed-in
        /// member's number 100101 as the recommender parameter.
        /// </summary>
        [Fact]
        public async Task Evdanor_SuositteluJaLiittaminenLiittymislomakkeelleSuosittelijanKanssa()
        {
            var phone = await Harness.LoginEvdanor();
            var (suosittele, opiskelija, liita) = phone.Invoke(() =>
            {
                var cc = Evdanor.Language.LanguageManagerEvdanor.CustomContent;
                return (cc.ValintaSuositteleJasenyytta, cc.ValintaSuositteleOpiskelijajasenyytta, cc.ValintaLiitaJaseneksi);
            });

            // Share.Requests and Launcher.Opened grow over the whole run, so the test counts them
            // first and skips that many to see only the requests this test makes.
            int jaettuja = Jaetut().Count, avattuja = Avatut().Count;
            phone.Tap("Suosittele jäsenyyttä");
            Assert.Contains(opiskelija, phone.WaitFor(suosittele));
            phone.Answer(opiskelija);
            // Choosing the student option shares the student join-form link rather than opening
            // it.
            Assert.Equal("https://join.member-union.example/liittymislomake_opiskelija?suosittelija=100101", Odota(() => Jaetut().Skip(jaettuja).FirstOrDefault(), 5).Uri);

            phone.Tap("Liitä jäsen");
            phone.WaitFor(liita);
            phone.Answer(liita);
            // Adding a member opens the general join form through the launcher instead of sharing
            // it, with the same recommender parameter.
            Assert.Equal("https://join.member-union.example/liittymislomake?suosittelija=100101", Odota(() => Avatut().Skip(avattuja).FirstOrDefault(), 5));

            phone.Tap("Jaa sovellus");
            // Sharing the app is the second share request after the count was taken, hence
            // Skip(jaettuja + 1).
            Assert.Equal("https://app.member-union.example/", Odota(() => Jaetut().Skip(jaettuja + 1).FirstOrDefault(), 5).Uri);
        }

        /// <summary>
        /// Two active notices of one type, the seed one and the one added here with id 99, must
        /// each keep one row when the front page reloads after a return from another page, and the
        /// card must then show the renamed member.
        /// </summary>
        [Fact]
        public async Task Evdanor_HuomiotJaKorttiPaivittyvatPalattaessa()
        {
            // Two notices of one type: each keeps its own row when the front page fetches them again.
            var toinen = new Huomio { Id = 99, Otsikko = "Jäsenkysely", HuomioTeksti = "Vastaa jäsenkyselyyn.", Aktiivinen = true, Tyyppi = HuomioTyyppi.YllapitoHuomio };
            // The notice is added before login, so the front page's first load already holds both
            // notices.
            lock (Harness.Store)
            {
                Harness.Store.Huomiot.Add(toinen);
            }
            try
            {
                var phone = await Harness.LoginEvdanor();
                phone.WaitFor("Jäsenkysely");
                phone.WaitFor("Huoltokatko");

                // The first name is changed on the server while the news page is showing, so the
                // new name can only appear through a reload on return.
                phone.Tap("Uutiset ja tapahtumat");
                phone.WaitForPage("UutisetJaTapahtumat");
                MuutaEtunimi(101, "Maikki");
                phone.Back();

                var ruutu = phone.WaitFor("Maikki Meikäläinen");
                var valikko = Valikko(phone, "EtusivuEvdanor");
                // The count of two and the two Single checks together require exactly one row per
                // notice, no more and no fewer.
                Assert.Equal(2, valikko.Count(x => x.ItemIdentifier == AppSection.Huomio.ToString()));
                Assert.Single(valikko, x => x.Otsikko == "Jäsenkysely");
                Assert.Single(valikko, x => x.Otsikko == "Huoltokatko");
                // Errors collects exceptions the app raised; the reload must not add any.
                Assert.Empty(phone.Errors);
            }
            finally
            {
                MuutaEtunimi(101, "Maija");
                // The finally undoes both store changes, the name and the extra notice, under the
                // lock.
                lock (Harness.Store)
                {
                    Harness.Store.Huomiot.Remove(toinen);
                }
            }
        }

        [Fact]
        public async Task TietojaSovelluksesta_Toimintovalikosta()
        {
            var phone = await Harness.LoginEvdanor();

            phone.Tap("Valinnat");
            phone.WaitFor("Tietoa sovelluksesta");
            phone.Answer("Tietoa sovelluksesta");
            phone.WaitForPage("TietojaSovelluksesta");
            var ruutu = phone.WaitFor("Versionumero " + phone.VersionName);
            Assert.Contains("Evdanor", ruutu);
            Assert.Contains("© " + DateTime.Now.Year, ruutu);
        }

        /// <summary>
        /// Logging out must delete the app's token from the server and clear the app's signed-in
        /// state, and a restart on the same device must then stay on the login page instead of
        /// moving on to the front page.
        /// </summary>
        [Fact]
        public async Task Evdanor_KirjauduUlos_PalvelimenTunnuksetPoistuvatJaKirjautuminenSeuraavallaKaynnistyksella()
        {
            var phone = await Harness.LoginEvdanor();
            // Reads on the app thread the token the app holds; the server's Tokenit map is checked
            // for it as a key before and after logout.
            var token = phone.Invoke(() => KiltaAuthenticationManager.GetInstance().AuthenticationToken.Data);
            lock (Harness.Store)
            {
                Assert.True(Harness.Store.Tokenit.ContainsKey(token));
            }

            phone.Tap("Valinnat");
            phone.WaitFor("Kirjaudu ulos");
            phone.Answer("Kirjaudu ulos");
            phone.WaitForPage("LoginKirjautuminenEvdanor");
            lock (Harness.Store)
            {
                Assert.False(Harness.Store.Tokenit.ContainsKey(token));
            }
            Assert.False(phone.Invoke(() => KiltaAuthenticationManager.GetInstance().UserIsAuthenticated));

            // sameDevice keeps the preferences and the database, so any sign-in still saved there
            // would take effect at this start.
            phone = await Harness.StartEvdanor(sameDevice: true);
            phone.WaitForPage("LoginKirjautuminenEvdanor");
            // WaitForPage returns as soon as the login page shows, so the pause gives the app time
            // to move on by itself before the check.
            Thread.Sleep(1500);
            Assert.DoesNotContain(phone.Pages(), p => p.GetType().Name == "EtusivuEvdanor");
        }

        [Fact]
        public async Task Garvivel_KirjauduUlos_KirjautuminenSeuraavallaKaynnistyksella()
        {
            var phone = await Harness.LoginGarvivel();

            phone.Tap("Valinnat");
            phone.WaitFor("Kirjaudu ulos");
            phone.Answer("Kirjaudu ulos");
            // Garvivel's logout is checked through the shown pages only: the front page leaves at
            // once and does not come back after a restart on the same device.
            phone.WaitForPage("LoginGarvivel");
            Assert.DoesNotContain(phone.Pages(), p => p.GetType().Name == "EtusivuGarvivel");

            phone = await Harness.StartGarvivel(sameDevice: true);
            phone.WaitForPage("LoginGarvivel");
            Thread.Sleep(1500);
            Assert.DoesNotContain(phone.Pages(), p => p.GetType().Name == "EtusivuGarvivel");
        }

        /// <summary>A menu row with a nested row and a list (which raises no change notification).</summary>
        class Rivi : System.ComponentModel.INotifyPropertyChanged
        {
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            public List<string> Kuvakkeet { get; } = new List<string> { "huomio" };
            public Rivi Alarivi { get; set; }
            /// <summary>
            /// Raises PropertyChanged with the given name without changing any value, so the test
            /// decides exactly which notifications happen.
            /// </summary>
            public void Muuta(string nimi) => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nimi));
        }

        /// <summary>
        /// TrulyObservableCollection passes its rows' property changes, and those of their nested
        /// rows, to the handler given to its constructor, and must stop doing so for a row once it
        /// is removed or the collection is cleared.
        /// </summary>
        [Fact]
        public void Valikko_KasittelijaSaaVainValikossaOlevienRivienMuutokset()
        {
            var muutokset = new List<string>();
            var poistettava = new Rivi { Alarivi = new Rivi() };
            var tyhjennettava = new Rivi { Alarivi = new Rivi() };
            var valikko = new TrulyObservableCollection<Rivi>(new[] { poistettava, tyhjennettava }, (s, e) => muutokset.Add(e.PropertyName));
            // A change on the nested row of a row still in the collection reaches the handler;
            // this is the only entry the test expects.
            tyhjennettava.Alarivi.Muuta("Kuvaus");

            // Changes made after Remove and after Clear, on the detached rows and on their nested
            // rows, must not reach the handler, or the list would hold more than Kuvaus.
            valikko.Remove(poistettava);
            poistettava.Muuta("Otsikko");
            poistettava.Alarivi.Muuta("Otsikko");
            valikko.Clear();
            tyhjennettava.Muuta("Otsikko");
            tyhjennettava.Alarivi.Muuta("Otsikko");

            Assert.Equal(new[] { "Kuvaus" }, muutokset);
        }

        /// <summary>
        /// Setting AnimatedText from code must show that text at once and fully opaque, with Text
        /// and AnimatedText equal.
        /// </summary>
        [Fact]
        public void AnimatedLabel_KoodistaAnnettuTekstiNakyy()
        {
            var label = new KiltaMobiili.CustomControls.AnimatedLabel { AnimatedText = "Huoltokatko" };

            Assert.Equal("Huoltokatko", label.Text);
            Assert.Equal("Huoltokatko", label.AnimatedText);
            Assert.Equal(1, label.Opacity);
        }

        /// <summary>
        /// Copies the share requests under the list's own lock, so callers can count and skip them
        /// without holding the lock while the app adds more.
        /// </summary>
        static List<Xamarin.Essentials.ShareTextRequest> Jaetut()
        {
            lock (Xamarin.Essentials.Share.Requests)
                return Xamarin.Essentials.Share.Requests.ToList();
        }

        /// <summary>
        /// Copies the opened addresses under the list's lock, in the same way as Jaetut.
        /// </summary>
        static List<string> Avatut()
        {
            lock (Xamarin.Essentials.Launcher.Opened)
                return Xamarin.Essentials.Launcher.Opened.ToList();
        }
    }
}
