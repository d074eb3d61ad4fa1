// The login flows of both brands and of the shared login page, driven on the phone
// stand-in against the server stand-in as a user would.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AndroidPhone;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.WebApi;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The tests share Harness state: the store, OAuthManager, AsetuksetBase.Konfiguraatiotunniste,
    /// device flags and the KILTA_WEBAPI_URL variable. A test that changes one of these restores it
    /// in finally, and a test that changes stored users or passwords rebuilds the server with
    /// NewServer.
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public async Task Evdanor_jasennumero_ja_salasana_vievat_etusivulle_ja_seuraava_kaynnistys_kirjautuu_suoraan()
        {
            var phone = await Harness.LoginEvdanor();
            Assert.Contains("Meikäläinen", phone.Screen());
            // Back on the front page closes the app (IProcessManager) instead of returning to the login page.
            phone.Back();
            Harness.Odota(() => phone.Closed);

            // The stored refresh token signs the member in at the next start, without typing.
            phone = await Harness.StartEvdanor(sameDevice: true);
            phone.WaitForPage("EtusivuEvdanor");
        }

        [Fact]
        public async Task Evdanor_tyhja_kentta_ja_vaara_salasana_nayttavat_virheen()
        {
            var phone = await Harness.StartEvdanor();
            phone.WaitForPage("LoginKirjautuminenEvdanor");
            // The button starts disabled and is enabled when the page's start-up is done. A tap
            // before that would not reach the field checks.
            OdotaKaytossa(phone, "Kirjaudu");

            // With both fields empty, only the member-number message is expected. After the number
            // is typed, the same tap gives the password message, so the fields are checked in that
            // order.
            phone.Tap("btnKirjaudu");
            phone.WaitFor("Jäsennumero on pakollinen tieto.");
            phone.Type("txtUsername", Harness.EvdanorJasennumero);
            phone.Tap("btnKirjaudu");
            phone.WaitFor("Salasana on pakollinen tieto.");

            phone.Type("txtPassword", "vaara-salasana");
            // A wrong password is reported as a toast written to the console, so the tap runs
            // inside Konsolilta, which waits for the "[Toast]" line.
            var toast = Konsolilta("[Toast]", () => phone.Tap("btnKirjaudu"));
            Assert.Contains("Tunnistetiedot eivät ole voimassa.", toast);
            // The failed login leaves the login page on top of the stack and no refresh token in
            // OAuthManager.
            Assert.Equal("LoginKirjautuminenEvdanor", phone.Pages().Last().GetType().Name);
            Assert.Null(OAuthManager.Instance().RefreshToken);
        }

        [Fact]
        public async Task Garvivel_tiedot_ja_tekstiviestikoodi_vievat_etusivulle_ja_seuraava_kaynnistys_kirjautuu_suoraan()
        {
            var phone = await Harness.LoginGarvivel();
            Assert.Contains("Jäsennumero: 200201", phone.Screen());
            // Back on the front page closes the app (IProcessManager) instead of returning to the login page.
            phone.Back();
            Harness.Odota(() => phone.Closed);

            // The stored sign-in (SQLite) is reloaded from the server at the next start.
            phone = await Harness.StartGarvivel(sameDevice: true);
            phone.WaitForPage("EtusivuGarvivel");
        }

        [Fact]
        public async Task Garvivel_rekisteroitymaton_rekisteroityy_ja_kirjautuu_koodilla()
        {
            // Registration adds a user to the store. The finally block calls NewServer, so later
            // tests start from the seeded data again.
            try
            {
                var phone = await Harness.StartGarvivel();
                phone.WaitForPage("LoginGarvivel");
                OdotaKaytossa(phone, "Kirjaudu");
                // Member 200202 has no user yet. Logging in with number, surname and birth date
                // therefore leads to the registration page instead of the code page.
                phone.Type("txtJasennumero", "200202");
                phone.Type("txtSukunimi", "Salo");
                phone.Pick("dtpSyntymaaika", "2.11.1990");
                phone.Tap("btnLogin");

                phone.WaitForPage("RegisterGarvivel");
                // Waiting for a role name shows that the role list has loaded before a role is
                // picked from it.
                phone.WaitFor("Huoltovastaava");
                phone.Type("txtEtunimi", "Sanna");
                phone.Type("txtPuhelin", "+358 40 200 2020");
                phone.Type("txtEmail", "sanna.salo@mail.example");
                phone.Pick("pckRooli", "Kuljettaja");
                phone.Tap("btnRekisteroidy");

                phone.WaitForPage("SyotaKoodi");
                phone.WaitFor("+358 40 200 2020");
                // Harness.LastCode holds the code the server last sent by text message. Typing it
                // completes the sign-in.
                phone.Type("txtKoodi", Harness.LastCode);
                phone.Tap("btnKirjaudu");
                phone.WaitForPage("EtusivuGarvivel");

                // The store is shared with the server handling requests, so it is read under its
                // lock, as everywhere in these tests.
                lock (Harness.Store)
                {
                    var kayttaja = Harness.Store.Kayttajat.Single(x => x.Jasennumero == "200202");
                    Assert.Equal("sanna.salo@mail.example", kayttaja.Email);
                    // The typed e-mail and the picked role, stored as RooliId 2, must both have
                    // reached the new user.
                    Assert.Equal(2, kayttaja.RooliId);
                }
            }
            finally
            {
                // The registration changed the store; the next tests get the seed again.
                await Harness.NewServer();
            }
        }

        [Fact]
        public async Task Garvivel_roolit_ladataan_uudelleen_kun_ensimmainen_haku_epaonnistui()
        {
            var phone = await Harness.StartGarvivel();
            phone.WaitForPage("LoginGarvivel");
            try
            {
                // No server answers the first role fetch.
                Environment.SetEnvironmentVariable("KILTA_WEBAPI_URL", "http://127.0.0.1:9/api/");
                // The page is built while the variable points to an address where nothing answers.
                // Its first role fetch therefore fails and shows the temporary-problem message.
                Harness.Avaa(phone, () => new Garvivel.Views.RegisterGarvivel(new Garvivel.BLL.MobiilikorttiKayttaja()));
                phone.WaitFor("Tietojen lataamisessa ilmeni tilapäinen ongelma");
            }
            finally
            {
                // Restored in finally, before the page is shown again, so the reload below reaches
                // the real server.
                Environment.SetEnvironmentVariable("KILTA_WEBAPI_URL", Harness.Server.ApiUrl);
            }

            // The page shows again (a page on top of it is closed): the roles load.
            Harness.Avaa(phone, () => new ContentPage());
            // Waiting until the ContentPage is on top keeps Back from popping RegisterGarvivel
            // itself.
            Harness.Odota(() => phone.Pages().Last().GetType() == typeof(ContentPage));
            phone.Back();
            phone.WaitForPage("RegisterGarvivel");
            phone.WaitFor("Huoltovastaava");
            // The role loads and the earlier error message is gone from the screen.
            Assert.DoesNotContain("Tietojen lataamisessa ilmeni tilapäinen ongelma", phone.Screen());
        }

        [Fact]
        public async Task Rekisterointi_ja_sen_tarkistus_valittavat_plusmerkin_sahkopostiosoitteessa()
        {
            // Starting from a fresh server keeps this test independent of what earlier tests
            // changed.
            await Harness.NewServer();
            try
            {
                // The member's stored address gets a plus sign, and the same address is then
                // passed to both calls.
                Harness.Palvelimella(s => s.Jasen("100103").Email = "liisa+kilta@mail.example");
                // LoginManager calls the API directly, with no phone or page. Each call must
                // return true for the address with the plus sign, or the test fails.
                var login = new LoginManager(Harness.Server.ApiUrl);
                Assert.True(await login.OnkoKayttajaRekisterissa("100103", "liisa+kilta@mail.example", "", ""));
                Assert.True(await login.RegisterUser("100103", "liisa+kilta@mail.example", "", "33210"));
            }
            finally
            {
                // The registration gave the member a new password; the next tests get the seed again.
                await Harness.NewServer();
            }
        }

        [Fact]
        public async Task Garvivel_tyhja_sukunimi_tuntematon_peruttu_ja_paattynyt_jasen_ja_vaara_koodi_nayttavat_viestinsa()
        {
            var phone = await Harness.StartGarvivel();
            phone.WaitForPage("LoginGarvivel");
            OdotaKaytossa(phone, "Kirjaudu");
            phone.Type("txtJasennumero", Harness.GarvivelJasennumero);
            phone.Tap("btnLogin");
            // The member number is filled in, so only the surname message must show.
            var screen = phone.WaitFor("Sukunimi on pakollinen tieto.");
            Assert.DoesNotContain("Jäsennumero on pakollinen tieto.", screen);
            phone.Answer("OK");

            // A known number with the wrong surname is answered as if the number did not exist.
            phone.Type("txtSukunimi", "Väärä");
            phone.Pick("dtpSyntymaaika", Harness.GarvivelSyntymaaika);
            phone.Tap("btnLogin");
            phone.WaitFor("Annettua jäsennumeroa ei ole olemassa");

            phone.Type("txtSukunimi", Harness.GarvivelSukunimi);
            Server.Kayttaja kalle;
            lock (Harness.Store)
            {
                // The row is found once under the lock and kept, so the blocks below can change
                // its dates in place.
                kalle = Harness.Store.Kayttajat.First(x => x.Jasennumero == Harness.GarvivelJasennumero && x.Syntymaaika == new DateTime(1970, 6, 15));
            }
            try
            {
                lock (Harness.Store)
                {
                    // Only the revoke date is set, so the revoked-access message can come from
                    // nothing else.
                    kalle.TunnusPeruttuPvm = DateTime.Today;
                }
                phone.Tap("btnLogin");
                phone.WaitFor("Käyttöoikeus on peruutettu");

                lock (Harness.Store)
                {
                    // The revoke date is cleared before the end date is set a day back, so each
                    // message is tested with only its own condition present.
                    kalle.TunnusPeruttuPvm = null;
                    kalle.Passivointipvm = DateTime.Today.AddDays(-1);
                }
                phone.Tap("btnLogin");
                phone.WaitFor("Kirjautuminen epäonnistui, koska jäsenyytesi on päättynyt.");
            }
            finally
            {
                // Both dates are cleared in finally. Otherwise the login below, and later tests
                // using this user, would be refused.
                lock (Harness.Store)
                {
                    kalle.TunnusPeruttuPvm = null;
                    kalle.Passivointipvm = null;
                }
            }

            phone.Tap("btnLogin");
            phone.WaitForPage("SyotaKoodi");
            phone.WaitFor("+358 40 200 2010");
            // The typed code must differ from the real one. It is "000000" unless that is the code
            // sent, in which case it is "111111".
            phone.Type("txtKoodi", "000000" == Harness.LastCode ? "111111" : "000000");
            phone.Tap("btnKirjaudu");
            phone.WaitFor("Kirjautuminen epäonnistui.");
            // The refused code leaves the code page on top for another try.
            Assert.Equal("SyotaKoodi", phone.Pages().Last().GetType().Name);
        }

        /// <summary>
        /// The shared login page (PageManager.GetLoginPage of the base), which no brand uses, under
        /// settings that turn its start-up checks on: the analytics question, the phone lock and the
        /// server's version check.
        /// </summary>
        [Fact]
        public async Task Jaettu_kirjautumissivu_kysyy_luvan_vaatii_lukituksen_ja_estaa_vanhan_version()
        {
            // The test starts as Garvivel and only then switches the settings id. The page under
            // test is built by NaytaKirjautumissivu, not by the brand's own start.
            var phone = await Harness.StartGarvivel();
            phone.WaitForPage("LoginGarvivel");
            string vanhaVersio;
            lock (Harness.Store)
            {
                // Saved so finally can restore the server's lowest version for later tests.
                vanhaVersio = Harness.Store.Versiot.Vahimmaisversio;
            }
            try
            {
                phone.Invoke(() =>
                {
                    // Changing the id makes the settings lookup in NaytaKirjautumissivu give
                    // AsetuksetLoginTesti. That is shown by its tracking id being printed below.
                    AsetuksetBase.Konfiguraatiotunniste = AsetuksetLoginTesti.Tunniste;
                    // AppUpdateWebRepository adds ".0" to the app's three-part version (x.y.z).
                    KiltaMobiili.App.AppVersion = "1.0.0";
                });
                NaytaKirjautumissivu(phone);
                phone.WaitFor("Sallitko");
                // Answering yes makes the app print an analytics line carrying the settings'
                // tracking id.
                var analytiikka = Konsolilta("[GoogleAnalytics]", () => phone.Answer("Kyllä"));
                Assert.Contains(AsetuksetLoginTesti.SeurantaTunnus, analytiikka);
                OdotaKaytossa(phone, "Kirjaudu");

                phone.Type("txtUsername", Harness.EvdanorJasennumero);
                phone.Type("txtPassword", Harness.EvdanorSalasana);
                phone.Tap("btnKirjaudu");
                phone.WaitForPage("Etusivu");

                // Without a screen lock the stored sign-in is dropped at the next start.
                phone.DeviceSecure = false;
                NaytaKirjautumissivu(phone);
                phone.WaitFor("Sovelluksen käyttö edellyttää, että puhelimeen on asetettu näytön lukitus.");
                phone.Answer("OK");
                OdotaKaytossa(phone, "Kirjaudu");
                // The lock check has dropped the sign-in: the authentication manager no longer
                // reports a signed-in user.
                Assert.False(phone.Invoke(() => KiltaAuthenticationManager.GetInstance().UserIsAuthenticated));

                // A version below the server's lowest is blocked at the next start.
                phone.DeviceSecure = true;
                phone.Type("txtUsername", Harness.EvdanorJasennumero);
                phone.Type("txtPassword", Harness.EvdanorSalasana);
                phone.Tap("btnKirjaudu");
                phone.WaitForPage("Etusivu");
                lock (Harness.Store)
                {
                    Harness.Store.Versiot.Vahimmaisversio = "2.0.0.0";
                }
                NaytaKirjautumissivu(phone);
                phone.WaitForPage("ApplicationBlockedPage");
                phone.WaitFor("Päivitä sovellus uusimpaan versioon jatkaaksesi sen käyttöä.");
                phone.Tap("Siirry sovelluskauppaan");
                // Launcher.Opened records the addresses the app opened. The settings' store
                // address must be among them.
                Assert.Contains(AsetuksetLoginTesti.Kauppa, Xamarin.Essentials.Launcher.Opened.Select(x => x.ToString()));
                // Back does not leave the blocked page.
                phone.Back();
                phone.WaitForPage("ApplicationBlockedPage");
            }
            finally
            {
                // Restores the version, the screen lock, the running phone and the settings id.
                // Each is shared with tests that run later.
                lock (Harness.Store)
                {
                    Harness.Store.Versiot.Vahimmaisversio = vanhaVersio;
                }
                phone.DeviceSecure = true;
                phone.Quit();
                AsetuksetBase.Konfiguraatiotunniste = "Garvivel";
            }
        }

        /// <summary>A version status name that the app does not know gives no notice: the start goes on to the front page.</summary>
        [Fact]
        public async Task Jaettu_kirjautumissivu_ohittaa_tuntemattoman_versiotilan()
        {
            var phone = await Harness.StartGarvivel();
            phone.WaitForPage("LoginGarvivel");
            try
            {
                phone.Invoke(() => AsetuksetBase.Konfiguraatiotunniste = AsetuksetLoginTesti.Tunniste);
                NaytaKirjautumissivu(phone);
                phone.WaitFor("Sallitko");
                phone.Answer("Kyllä");
                phone.Type("txtUsername", Harness.EvdanorJasennumero);
                phone.Type("txtPassword", Harness.EvdanorSalasana);
                // TapWhenEnabled waits for the button itself, in place of a separate OdotaKaytossa
                // call.
                phone.TapWhenEnabled("btnKirjaudu");
                phone.WaitForPage("Etusivu");

                // A status name the app does not know. The next start must still reach the front
                // page and record no errors.
                Harness.Palvelimella(s => s.Versiot.Tila = "HuoltokatkoTulossa");
                NaytaKirjautumissivu(phone);
                phone.WaitForPage("Etusivu");
                Assert.Empty(phone.Errors);
            }
            finally
            {
                // Clears the status again so later starts see no version state.
                Harness.Palvelimella(s => s.Versiot.Tila = null);
                phone.Quit();
                AsetuksetBase.Konfiguraatiotunniste = "Garvivel";
            }
        }

        /// <summary>Waits until the button so named is shown enabled (the login pages enable it once their start-up is done).</summary>
        static void OdotaKaytossa(Phone phone, string teksti)
        {
            // Polls the screen every 50 ms for at most ten seconds.
            var loppu = DateTime.UtcNow.AddSeconds(10);
            while (true)
            {
                var ruutu = phone.Screen();
                // Screen draws a button as "[ text ]" and appends " (disabled)" when it is off.
                // Because "[ Kirjaudu ] (disabled)" also contains "[ Kirjaudu ]", both checks are
                // needed.
                if (ruutu.Contains($"[ {teksti} ]") && !ruutu.Contains($"[ {teksti} ] (disabled)"))
                {
                    return;
                }
                if (DateTime.UtcNow > loppu)
                {
                    // The timeout message carries the last screen, so a failure shows what was
                    // displayed instead.
                    throw new TimeoutException($"{teksti} was not enabled; the screen:\n{ruutu}");
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>Shows the login page of the settings as the app does at start (App.NavigateToMainPage).</summary>
        static void NaytaKirjautumissivu(Phone phone) => phone.Invoke(() =>
        {
            // The settings are looked up on each call, so a changed Konfiguraatiotunniste or
            // DeviceSecure takes effect on the next page shown.
            phone.App.MainPage = new NavigationPage(AsetuksetBase.HaeAsetukset().PageManager.GetLoginPage());
        });

        /// <summary>
        /// Runs the action and returns what the app prints on the console (toasts, analytics) until a
        /// line starting with the mark shows.
        /// </summary>
        static string Konsolilta(string merkki, Action toimi)
        {
            // Console output is sent both to the old writer and to a StringWriter. Synchronized is
            // used because the app may write from other threads while this thread polls the
            // StringWriter.
            var vanha = Console.Out;
            var kirjoitettu = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(new Kaksoiskirjoittaja(vanha, kirjoitettu)));
            try
            {
                toimi();
                var loppu = DateTime.UtcNow.AddSeconds(10);
                // Waits up to ten seconds for the mark. The assert fails the test if it never
                // shows, and the returned text holds everything written since the swap, not just
                // the marked line.
                while (!kirjoitettu.ToString().Contains(merkki) && DateTime.UtcNow < loppu)
                {
                    Thread.Sleep(50);
                }
                var teksti = kirjoitettu.ToString();
                Assert.Contains(merkki, teksti);
                return teksti;
            }
            finally
            {
                // The old writer is put back even when the action or the assert throws.
                Console.SetOut(vanha);
            }
        }

        /// <summary>
        /// Copies each write to two writers. Other TextWriter overloads fall back to Write(char),
        /// so they reach both writers too. Encoding must be given because the base class declares
        /// it abstract.
        /// </summary>
        sealed class Kaksoiskirjoittaja : TextWriter
        {
            readonly TextWriter a, b;

            public Kaksoiskirjoittaja(TextWriter a, TextWriter b)
            {
                this.a = a;
                this.b = b;
            }

            public override Encoding Encoding => Encoding.UTF8;

            public override void Write(char value)
            {
                a.Write(value);
                b.Write(value);
            }

            public override void Write(string value)
            {
                a.Write(value);
                b.Write(value);
            }

            public override void WriteLine(string value)
            {
                a.WriteLine(value);
                b.WriteLine(value);
            }
        }
    }

    /// <summary>Settings that turn on the shared login page's start-up checks (no brand does).</summary>
    [Konfiguraatioversio(Tunniste)]
    public class AsetuksetLoginTesti : AsetuksetBase
    {
        /// <summary>
        /// Used both in the attribute above and by the tests to switch to these settings.
        /// SeurantaTunnus and Kauppa are the values the tests look for in the analytics and
        /// launcher output.
        /// </summary>
        public const string Tunniste = "LoginTesti";
        public const string SeurantaTunnus = "UA-LOGINTESTI-1";
        public const string Kauppa = "https://play.google.example/store/apps/details?id=fi.logintesti";

        public override string WebApiUrl => HaeOsoite("https://membercard-api.example/v2/api/");
        public override string DbName => "logintesti.db3";
        public override bool ServerNotificationsEnabled => true;
        /// <summary>
        /// These two overrides turn on the screen-lock check and the analytics question that the
        /// shared login page test walks through.
        /// </summary>
        public override bool VaaditaankoPuhelimenLukitus => true;
        public override bool OnkoGoogleAnalyticsKaytossa => true;
        public override string GoogleAnalyticsTrackingID => SeurantaTunnus;
        public override string GooglePlayUrl => Kauppa;
    }
}
