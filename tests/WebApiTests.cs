// The rules of WebRepositoryBase (the result of an HTTP error and of no connection, the
// refresh of an expired bearer token) and the local cache that the unified repositories keep (LoadEntities).
using System;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Calls the web repositories directly against the harness server or a bare socket, or goes
    /// through the logged-in phone for the token refresh and the cache.
    /// </summary>
    public class WebApiTests
    {
        [Fact]
        public async Task VirhevastausJaYhteydenPuuttuminen()
        {
            await Harness.NewServer();

            // An HTTP error: the envelope's StatusCode and the HTTP status.
            var vaaraTunnus = await new TapahtumaWebRepository(Harness.Server.ApiUrl, new AuthenticationToken("vaara", TokenType.AccessToken)).GetAll(101);
            // The server does not know the token "vaara". The envelope then carries TokenExpired
            // while the HTTP status is 401.
            Assert.Equal(ApiResultStatusCode.TokenExpired, vaaraTunnus.StatusCode);
            Assert.Equal(System.Net.HttpStatusCode.Unauthorized, vaaraTunnus.HttpStatusCode);

            // No server answers: ConnectionError.
            var eiYhteytta = await new LinkkiWebRepository("http://127.0.0.1:9/api/", new AuthenticationToken("x", TokenType.AccessToken)).GetAll();
            // Nothing is expected to listen on loopback port 9, so the request cannot connect.
            Assert.Equal(ApiResultStatusCode.ConnectionError, eiYhteytta.StatusCode);
            Assert.False(eiYhteytta.StatusOk);
        }

        [Fact]
        public async Task SisaltosivunTunnusKulkeeOtsakkeessaEikaOsoitteessa()
        {
            // A listener in place of the server reads the request line and headers of GetByCategory.
            var kuuntelija = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // Port 0 lets the system choose a free port, which is then read back from
            // LocalEndpoint.
            kuuntelija.Start();
            var osoite = $"http://127.0.0.1:{((System.Net.IPEndPoint)kuuntelija.LocalEndpoint).Port}/api/";
            // The request is started before the connection is accepted. Its task is awaited only
            // after the listener has stopped, because only the request it sent is checked.
            var haku = new MobiilijasenkorttiSisaltoWebRepository(osoite, new AuthenticationToken("tunnus123", TokenType.OAuth)).GetByCategory(1);
            var pyynto = new System.Collections.Generic.List<string>();
            using (var yhteys = await kuuntelija.AcceptTcpClientAsync())
            {
                var lukija = new System.IO.StreamReader(yhteys.GetStream());
                // Reads request lines until the empty line that ends the HTTP headers, or until
                // ReadLineAsync returns null at the end of the stream.
                for (var rivi = await lukija.ReadLineAsync(); !string.IsNullOrEmpty(rivi); rivi = await lukija.ReadLineAsync())
                    pyynto.Add(rivi);
            }
            kuuntelija.Stop();
            await haku;

            // The category id travels as the kategoriaId query parameter on a GET.
            Assert.Equal("GET /api/MobiilijasenkorttiSisalto?kategoriaId=1 HTTP/1.1", pyynto[0]);
            // A token of type OAuth is still sent with the Bearer scheme.
            Assert.Contains("Authorization: Bearer tunnus123", pyynto);
        }

        [Fact]
        public async Task VanhentunutTunnusUusitaanKerranJaPyyntoToistetaan()
        {
            var phone = await Harness.LoginEvdanor();
            lock (Harness.Store)
            {
                // Every session on the server is set to have expired a minute ago, so the next API
                // call made with it is turned down.
                foreach (var sessio in Harness.Store.Tokenit.Values)
                    sessio.Vanhenee = DateTime.UtcNow.AddMinutes(-1);
            }

            phone.Tap("Uutiset ja tapahtumat");
            phone.WaitForPage("UutisetJaTapahtumat");
            phone.Tap(phone.Invoke(() => KiltaMobiili.Language.LanguageManager.Labels.Tapahtumat));
            phone.WaitFor("Syyskokous");
            lock (Harness.Store)
                Assert.Contains(Harness.Store.Tokenit.Values, s => s.TahoId == 101 && s.Vanhenee > DateTime.UtcNow);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task LoadEntities_VerkonPuuttuessaLuetaanVarastosta()
        {
            var phone = await Harness.LoginEvdanor();
            // Builds a new repository on each call, with the app's current API address and token,
            // inside phone.Invoke. The verkosta flag asks for a reload from the web.
            Task<ApiResult<System.Collections.Generic.IEnumerable<Tapahtuma>>> Hae(bool verkosta) => phone.Invoke(() =>
                new TapahtumaUnifiedRepository(AsetuksetBase.HaeAsetukset().WebApiUrl, KiltaAuthenticationManager.GetInstance().AuthenticationToken).HaeTapahtumat(verkosta, 101));

            var verkosta = await Hae(true);
            Assert.True(verkosta.StatusOk);
            Assert.Equal(System.Net.HttpStatusCode.OK, verkosta.HttpStatusCode);
            Assert.Contains(verkosta.Result, t => t.Nimi == "Syyskokous");

            Server.TapahtumaS syyskokous;
            lock (Harness.Store)
            {
                syyskokous = Harness.Store.Tapahtumat.Single(t => t.Nimi == "Syyskokous");
                // Renaming the event on the server shows which source each later result came from.
                syyskokous.Nimi = "Syyskokous siirretty";
            }
            try
            {
                // No network: what the web returned last, from the phone's database.
                phone.Online = false;
                // Offline, the result reports StatusOk false but still carries the events saved
                // from the earlier web read.
                var varastosta = await Hae(true);
                Assert.False(varastosta.StatusOk);
                Assert.Contains(varastosta.Result, t => t.Nimi == "Syyskokous");

                // Network, but the cache holds events and no reload is asked: the web is not read.
                phone.Online = true;
                // Without reload the old name comes from the cache. With reload the server's new
                // name comes back.
                Assert.Contains((await Hae(false)).Result, t => t.Nimi == "Syyskokous");
                Assert.Contains((await Hae(true)).Result, t => t.Nimi == "Syyskokous siirretty");
            }
            finally
            {
                // Back online, the event gets its seed name back, whatever the assertions did.
                phone.Online = true;
                lock (Harness.Store)
                    syyskokous.Nimi = "Syyskokous";
            }
        }
    }
}
