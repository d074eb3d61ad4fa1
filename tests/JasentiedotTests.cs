/*
 * Tests that drive the member-data pages of the two brand apps through a Phone object and check
 * the results both on screen and in the server's store. Each test logs in through Harness and
 * reaches a page in one of two ways: through one of the two helpers below, or through Avaa with a
 * page-manager call. It then taps, types and answers dialogs, and asserts on the text that WaitFor
 * and Screen return. Palvelimella runs a lambda against the store, both to read expected values
 * and to put edited ones back. Tests that save edits capture the old values first and restore them
 * in finally, so later tests start from the same data.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidPhone;
using Xamarin.Forms;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// Member data: own data, its editing, association cards, users, positions of trust
    /// and badges, driven through the apps' pages against the server stand-in.
    /// </summary>
    public class JasentiedotTests
    {
        /// <summary>Opens the member-data page from Evdanor's front-page menu and waits for the own-data tab.</summary>
        static async Task<Phone> EvdanorOmatTiedot()
        {
            var phone = await Harness.LoginEvdanor();
            // The brands label this menu item differently ("Jäsentiedot" here, "JÄSENTIEDOT" for
            // Garvivel), and each brand opens an own-data page of a different type. That is why
            // there are two helpers instead of one.
            phone.Tap("Jäsentiedot");
            phone.WaitForPage("OmatTiedotEvdanor");
            return phone;
        }

        /// <summary>Opens the member-data page from Garvivel's front-page menu and waits for the own-data tab.</summary>
        static async Task<Phone> GarvivelOmatTiedot()
        {
            var phone = await Harness.LoginGarvivel();
            phone.Tap("JÄSENTIEDOT");
            phone.WaitForPage("OmatTiedot");
            return phone;
        }

        [Fact]
        public async Task Evdanor_OmatTiedotValikosta()
        {
            var phone = await EvdanorOmatTiedot();
            // Waiting for the street address first means the asserts below read a screen where the
            // member's data is already shown.
            var screen = phone.WaitFor("Esimerkkikatu 5 A 3");

            Assert.Contains("100101", screen);
            Assert.Contains("tyosuojelu@helsinki.member-union.example", screen);
            // My local union: the branch, not the union.
            Assert.Contains("Jäsenliiton Helsingin osasto", screen);
            Assert.Contains("Muokkaa", screen);
            // Evdanor's settings show neither association tab.
            var jasentiedot = phone.Pages().OfType<TabbedPage>().Single();
            Assert.Single(phone.Invoke(() => jasentiedot.Children.ToList()));
        }

        [Fact]
        public async Task Evdanor_MuokkausTallentuuJaNakyy()
        {
            var phone = await EvdanorOmatTiedot();
            // Both values are read before any edit so that finally can write them back whether the
            // test passes or fails.
            var (osoite, puhelin) = Palvelimella(s => (s.Taho(101).Postiosoite, s.Taho(101).Matkapuhelin));
            try
            {
                phone.Tap("Muokkaa");
                phone.WaitForPage("JasentiedotEditEvdanor");
                phone.Type("txtPostiosoite", "Uusikatu 7 B");
                phone.Type("txtMatkapuhelin", "+358 50 765 4321");
                phone.Tap("Tallenna");
                // The confirmation comes as a dialog, and the own-data page is only awaited after
                // Answer has dismissed it.
                phone.WaitFor("Tiedot on tallennettu.");
                phone.Answer("OK");

                phone.WaitForPage("OmatTiedotEvdanor");
                var screen = phone.WaitFor("Uusikatu 7 B");
                Assert.Contains("+358 50 765 4321", screen);
                // Checking the store as well as the screen catches a page that shows the typed
                // values without the save having reached the server.
                Assert.Equal("Uusikatu 7 B", Palvelimella(s => s.Taho(101).Postiosoite));
                Assert.Equal("+358 50 765 4321", Palvelimella(s => s.Taho(101).Matkapuhelin));
            }
            finally
            {
                // Puts back the values captured above, so other tests that read Taho 101 see the
                // seeded address and number.
                Palvelimella(s => { s.Taho(101).Postiosoite = osoite; s.Taho(101).Matkapuhelin = puhelin; });
            }
        }

        [Fact]
        public async Task Evdanor_TyhjaPakollinenJaVirheellinenKenttaHylataan()
        {
            var phone = await EvdanorOmatTiedot();
            phone.Tap("Muokkaa");
            phone.WaitForPage("JasentiedotEditEvdanor");

            // Clearing only the postal address makes it the one missing required field. The same
            // dialog must then name no e-mail problem.
            phone.Type("txtPostiosoite", "");
            phone.Tap("Tallenna");
            var screen = phone.WaitFor("Postiosoite on pakollinen tieto.");
            // Evdanor does not require an e-mail address (EiPakollinenJasentieto).
            Assert.DoesNotContain("Sähköposti on pakollinen tieto.", screen);
            phone.Answer("OK");

            // The address is made valid again so that the next refusal can come only from the main
            // e-mail field.
            phone.Type("txtPostiosoite", "Esimerkkikatu 5 A 3");
            phone.Type("txtEmail", "ei-osoite");
            phone.Tap("Tallenna");
            phone.WaitFor("Sähköposti ei ole kelvollinen sähköpostiosoite.");
            phone.Answer("OK");

            // The brand's own task e-mail check refuses too.
            phone.Type("txtEmail", "maija.meikalainen@mail.example");
            phone.Type("tehtavaEmailEntry", "ei-osoite");
            phone.Tap("Tallenna");
            phone.WaitFor("Tehtävän sähköposti ei ole kelvollinen sähköpostiosoite.");
            phone.Answer("OK");

            // After three refused saves the edit page is still on top. The store still holds the
            // seeded address and e-mail, so none of the attempts reached the server; this is also
            // why the test has no finally block.
            Assert.IsType<Evdanor.Views.JasentiedotEditEvdanor>(phone.WaitForPage("JasentiedotEditEvdanor"));
            Assert.Equal("Esimerkkikatu 5 A 3", Palvelimella(s => s.Taho(101).Postiosoite));
            Assert.Equal("maija.meikalainen@mail.example", Palvelimella(s => s.Taho(101).Email));
        }

        [Fact]
        public async Task Garvivel_JasentiedotYhdistyksetJaKayttajat()
        {
            var phone = await GarvivelOmatTiedot();
            var screen = phone.WaitFor("Varikontie 4");
            Assert.Contains("Kalle Kuljettaja", screen);
            Assert.Contains("Yhdistystiedot", screen);

            // Opens the association cards and waits for their content. The users page is then
            // reached from there.
            phone.Tap("Yhdistystiedot");
            phone.WaitForPage("JasenyhdistysKortitGarvivel");
            screen = phone.WaitFor("Matti Mekaanikko");
            Assert.Contains("Garvivel Etelä", screen);
            Assert.Contains("Ajoneuvojen lukumäärä", screen);
            Assert.Contains("Puheenjohtaja", screen);
            Assert.Contains("Yritysjäsen", screen);

            phone.Tap("Käyttäjätiedot");
            phone.WaitForPage("Kayttajat");
            // The users page lists the signed-in user under "Omat tiedot" and the rest under "Muut
            // käyttäjät". Both headings and both users must appear together.
            screen = phone.WaitFor("Kuljettaja Kaisa");
            Assert.Contains("Omat tiedot", screen);
            Assert.Contains("Kuljettaja Kalle", screen);
            Assert.Contains("Muut käyttäjät", screen);
            Assert.Contains("kaisa.kuljettaja@mail.example", screen);
        }

        [Fact]
        public async Task Garvivel_MuokkausJaPakollinenSahkoposti()
        {
            var phone = await GarvivelOmatTiedot();
            // Captured before editing, so finally can restore Taho 201's e-mail even if an assert
            // fails midway.
            var email = Palvelimella(s => s.Taho(201).Email);
            try
            {
                phone.Tap("Muokkaa");
                phone.WaitForPage("JasentiedotEdit");
                // Garvivel's settings do not let the mobile number be edited.
                Assert.Contains("txtMatkapuhelin: [+358 40 200 2010] (disabled)", phone.Screen());

                // An empty e-mail is refused here, unlike on Evdanor. The store check below shows
                // that nothing was saved.
                phone.Type("txtEmail", "");
                phone.Tap("Tallenna");
                phone.WaitFor("Sähköposti on pakollinen tieto.");
                phone.Answer("OK");
                Assert.Equal(email, Palvelimella(s => s.Taho(201).Email));

                phone.Type("txtEmail", "kalle@varikko.example");
                phone.Tap("Tallenna");
                phone.WaitFor("Tiedot on tallennettu.");
                phone.Answer("OK");
                phone.WaitForPage("OmatTiedot");
                phone.WaitFor("kalle@varikko.example");
                Assert.Equal("kalle@varikko.example", Palvelimella(s => s.Taho(201).Email));
            }
            finally
            {
                // Restores the e-mail captured at the start.
                Palvelimella(s => s.Taho(201).Email = email);
            }
        }

        [Fact]
        public async Task Evdanor_YhdistystiedotLuottamustoimetJaAnsiomerkit()
        {
            // This test skips the menus and opens each page with Avaa and a page-manager factory.
            // Back after each page returns to the front page before the next one is opened.
            var phone = await Harness.LoginEvdanor();

            Avaa(phone, pm => pm.GetYhdistystiedotPage(null));
            phone.WaitForPage("Yhdistystiedot");
            var screen = phone.WaitFor("Sihteeri");
            Assert.Contains("Jäsenliiton Helsingin osasto", screen);
            Assert.Contains("Maija Meikäläinen", screen);
            Assert.Contains("Varsinainen jäsen", screen);
            phone.Back();

            Avaa(phone, pm => pm.GetLuottamustoimetPage());
            phone.WaitForPage("Luottamustoimet");
            screen = phone.WaitFor("Työsuojeluvaltuutettu");
            Assert.Contains("Jäsenliiton Helsingin osasto", screen);
            Assert.Contains("Pääluottamusmies", screen);
            phone.Back();

            Avaa(phone, pm => pm.GetAnsiomerkitPage());
            phone.WaitForPage("Ansiomerkit");
            screen = phone.WaitFor("Hopeinen ansiomerkki");
            Assert.Contains("Myönnetty 01.09.2022", screen);
            Assert.Contains("10 vuotta jäsenenä", screen);
        }
    }
}
