// Membership fees and invoices (JasenmaksutAmmattiliitto, Evdanor's fee page), the fee
// calculator with its payment, and exemption requests. Garvivel shows no fees, and no brand leads to the
// default fee page JasenmaksutUusi or to a payment page (Evdanor's provider, Bambora, has none).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Threading.Tasks;
using AndroidPhone;
using Evdanor.Asetukset;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.Language;
using KiltaMobiili.Views;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// Tests of Evdanor's fee page, fee calculator, exemption form and payment page. Each test
    /// signs in again, and the calculator tests reach the calculator through AvaaLaskuri.
    /// </summary>
    public class JasenmaksutTests
    {
        /// <summary>
        /// The invoice list shows the server's seed fee amount and a posting date 400 days before
        /// today. Opening an invoice writes a PDF into a temp folder, named after the invoice date
        /// 60 days before today, and hands its path to the launcher.
        /// </summary>
        [Fact]
        public async Task Evdanor_jasenmaksut_nakyvat_ja_lasku_avautuu_pdf_tiedostona()
        {
            var phone = await Harness.LoginEvdanor();
            phone.Tap("Jäsenmaksut");
            phone.WaitForPage("JasenmaksutAmmattiliitto");
            var ruutu = phone.WaitFor("Avaa lasku");
            Assert.Contains("Jäsenmaksu | 180,00 | €", ruutu);
            Assert.Contains("Kirjauspäivä | " + DateTime.Today.AddDays(-400).ToString("dd.MM.yyyy"), ruutu);

            // Counting the launcher's opened list first lets the wait below pick out only the file
            // opened by this tap.
            int avattuja;
            lock (Xamarin.Essentials.Launcher.Opened)
                avattuja = Xamarin.Essentials.Launcher.Opened.Count;
            phone.Tap("Avaa lasku");
            var tiedosto = Odota(() =>
            {
                lock (Xamarin.Essentials.Launcher.Opened)
                    return Xamarin.Essentials.Launcher.Opened.Skip(avattuja).FirstOrDefault();
            });
            Assert.EndsWith(Path.Combine("temp", "Lasku_" + DateTime.Today.AddDays(-60).ToString("yyyy-MM-dd") + ".pdf"), tiedosto);
            // The file must begin with the PDF header.
            Assert.StartsWith("%PDF", File.ReadAllText(tiedosto));
        }

        /// <summary>
        /// A salary and a period inside one year give the fee and the reference number, and the
        /// copy icon puts the amount without the euro sign on the clipboard.
        /// </summary>
        [Fact]
        public async Task Evdanor_laskuri_laskee_maksun_kopioi_sen_ja_maksu_Bamboralla_ilmoittaa_virheen()
        {
            var phone = await AvaaLaskuri();
            phone.Type("txtPalkkatieto", "3000");
            phone.Pick("dtpAlkupvm", "1.1.2025");
            phone.Pick("dtpLoppupvm", "31.3.2025");
            phone.Tap("Laske jäsenmaksu");
            var ruutu = phone.WaitFor("108,00 €");
            Assert.Contains("Jäsenmaksusi on 25,00 euroa kuukaudessa, jos olet yrittäjäjäsen.", ruutu);
            Assert.Contains("Viitenumero\n11015", ruutu);

            phone.Tap(LanguageManager.Labels.IconKopioi);
            phone.WaitFor("Kopioitu leikepöydälle");
            phone.Answer("OK");
            Assert.Equal("108,00", phone.Clipboard);

            // PaymentUtilities knows no Bambora: the payment content is empty and the page says so.
            var vanha = Console.Out;
            // The payment error comes as a toast line on the console, so Console.Out is sent to a
            // synchronized writer for the tap and restored in finally, even when the wait times
            // out.
            var konsoli = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(konsoli));
            try
            {
                phone.Tap("Maksa jäsenmaksu verkkopankissa");
                Odota(() => konsoli.ToString().Contains("[Toast]") ? konsoli.ToString() : null);
            }
            finally
            {
                Console.SetOut(vanha);
            }
            Assert.Contains("[Toast] " + LanguageManager.Messages.ERROR_General, konsoli.ToString());
            // After the error the calculator is still the innermost shown page, so no payment page
            // was pushed.
            Assert.Equal("Jasenmaksulaskuri", phone.Pages().Last().GetType().Name);
        }

        /// <summary>
        /// The calculator refuses, in this order: a missing salary, a period that spans two years,
        /// an end before the start, and a year without a price list, which shows a dash in place of
        /// the amount.
        /// </summary>
        [Fact]
        public async Task Laskuri_vaatii_palkan_ja_saman_vuoden_aikavalin_ja_hinnaston()
        {
            var phone = await AvaaLaskuri();
            phone.Tap("Laske jäsenmaksu");
            phone.WaitFor("Anna bruttopalkka");
            phone.Answer("OK");

            phone.Type("txtPalkkatieto", "3000");
            phone.Pick("dtpAlkupvm", "1.12.2024");
            phone.Pick("dtpLoppupvm", "31.1.2025");
            phone.Tap("Laske jäsenmaksu");
            phone.WaitFor("Jäsenmaksun ajanjakson on oltava saman vuoden sisällä");

            // The new start date is after the end date but in the same year, so this time the
            // date-order check is the one that fails.
            phone.Pick("dtpAlkupvm", "1.2.2025");
            phone.Tap("Laske jäsenmaksu");
            phone.WaitFor("Tarkista alku- ja loppupäivämäärä");

            // The server has no price list before 2020.
            phone.Pick("dtpAlkupvm", "1.1.2019");
            phone.Pick("dtpLoppupvm", "31.1.2019");
            phone.Tap("Laske jäsenmaksu");
            Assert.Contains("Jäsenmaksusi suuruus:\n- €", phone.WaitFor("Vuodelle 2019 ei ole voimassa olevaa hinnastoa"));
        }

        /// <summary>
        /// Switches to AsetuksetVapautusTesti so the fee page shows the exemption link. The form
        /// requires a reason and an end after the start; a valid request is stored on the server
        /// and shows as pending on the fee page.
        /// </summary>
        [Fact]
        public async Task Jasenmaksuvapautus_tarkistetaan_tallentuu_palvelimelle_ja_nakyy_kasittelyssa()
        {
            var phone = await Harness.LoginEvdanor();
            // Konfiguraatiotunniste is set on the app thread to the test class's tag before the
            // fee page opens; the Konfiguraatioversio attribute on that class carries the same
            // tag.
            phone.Invoke(() => AsetuksetBase.Konfiguraatiotunniste = AsetuksetVapautusTesti.Tunniste);
            phone.Tap("Jäsenmaksut");
            phone.WaitForPage("JasenmaksutAmmattiliitto");
            phone.WaitFor("Avaa lasku");
            phone.Tap("Tee uusi jäsenmaksuvapautusilmoitus");
            phone.WaitForPage("Jasenmaksuvapautukset");
            phone.WaitFor("Opiskelu");

            phone.Tap("Lähetä tiedot");
            phone.WaitFor("Vapautuksen syytä ei ole valittu.");
            phone.Pick("pickerSyy", "Opiskelu");
            phone.Pick("dtpAlkupvm", "1.9.2025");
            phone.Pick("dtpLoppupvm", "31.8.2025");
            phone.Tap("Lähetä tiedot");
            // Both dates fall in one year, but the end is before the start, so the form refuses
            // them.
            phone.WaitFor("Tarkista vapautuksen alku- ja loppupäivämäärä.");

            phone.Pick("dtpLoppupvm", "31.12.2025");
            phone.Tap("Lähetä tiedot");
            phone.WaitFor("Tiedot lähetetty");
            phone.Answer("OK");
            phone.WaitForPage("JasenmaksutAmmattiliitto");
            Assert.Contains("Maksuvapautus | Tila: | Käsittelyssä", phone.WaitFor("Käsittelyssä"));
            lock (Harness.Store)
            {
                // The newest exemption on the server must carry the seed member's Taho id 101, the
                // id 2 of the reason picked, and both dates.
                var vapautus = Harness.Store.Vapautukset.Last();
                Assert.Equal((101, 2, new DateTime(2025, 9, 1), new DateTime(2025, 12, 31)),
                    (vapautus.TahoId, vapautus.SyyId, vapautus.Alkupvm, vapautus.Loppupvm));
            }
        }

        /// <summary>
        /// Opens the payment page directly at the two return addresses, with no query parameters.
        /// Each shows a dialog whose title comes from LanguageManager.Messages and then closes
        /// pages, as the inline comments say.
        /// </summary>
        [Fact]
        public async Task Maksusivu_paluuosoite_ilman_parametreja_ilmoittaa_ja_sulkee_sivun()
        {
            var phone = await AvaaLaskuri();
            // The message texts are read on the app thread so they match the active language.
            var viestit = phone.Invoke(() => LanguageManager.Messages);

            // Cancel: only the payment page leaves.
            Avaa(phone, () => new PaymentWebViewPage("Maksu", Harness.Server.ApiUrl + "maksu/ktcancel"));
            phone.WaitFor(viestit.JasenmaksuFeedbackCancelTitle);
            phone.Answer("OK");
            phone.WaitForPage("Jasenmaksulaskuri");

            // Success: the calculator leaves with it.
            Avaa(phone, () => new PaymentWebViewPage("Maksu", Harness.Server.ApiUrl + "maksu/ktsuccess"));
            phone.WaitFor(viestit.JasenmaksuFeedbackSuccessTitle);
            phone.Answer("OK");
            phone.WaitForPage("JasenmaksutAmmattiliitto");
            Assert.Empty(phone.Errors);
        }

        /// <summary>
        /// The payment page must post its fields as a form with the same names, values and order.
        /// The values contain a space, an ampersand and a plus sign, which come through intact only
        /// if they are encoded.
        /// </summary>
        [Fact]
        public async Task Maksusivu_lahettaa_maksun_kentat_muuttumattomina()
        {
            var phone = await Harness.LoginEvdanor();
            var kentat = new Dictionary<string, string>
            {
                ["AMOUNT"] = "108.00", ["ORDER_DESCRIPTION"] = "Jäsenmaksu & liittymismaksu 100101", ["EMAIL"] = "maija+maksut@example.fi",
            };
            // Binding a TcpListener to port 0 lets the system choose a free port; the port is then
            // released and used in the HttpListener's prefix.
            var portti = new TcpListener(IPAddress.Loopback, 0);
            portti.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)portti.LocalEndpoint).Port}/maksu/";
            portti.Stop();
            using var maksupalvelu = new HttpListener { Prefixes = { url } };
            maksupalvelu.Start();
            // The context task is started before the page opens so that the page's first request
            // is caught.
            var pyynto = maksupalvelu.GetContextAsync();

            Avaa(phone, () => new PaymentWebViewPage("Maksu", url, kentat));
            var c = await pyynto.WaitAsync(TimeSpan.FromSeconds(10));
            var lomake = System.Web.HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
            c.Response.Close();
            // Parses the form-encoded body and compares key=value pairs, in order, with the fields
            // given.
            Assert.Equal(kentat.Select(k => k.Key + "=" + k.Value), lomake.AllKeys.Select(k => k + "=" + lomake[k]));
        }

        /// <summary>
        /// Signs in, goes from the fee page to the calculator and waits until the salary field
        /// shows, so callers can type into it at once.
        /// </summary>
        static async Task<Phone> AvaaLaskuri()
        {
            var phone = await Harness.LoginEvdanor();
            phone.Tap("Jäsenmaksut");
            phone.WaitForPage("JasenmaksutAmmattiliitto");
            phone.Tap("Jäsenmaksulaskuriin");
            phone.WaitForPage("Jasenmaksulaskuri");
            phone.WaitFor("txtPalkkatieto");
            return phone;
        }
    }

    /// <summary>Evdanor with the exemption link on its fee page (no brand shows it).</summary>
    [Konfiguraatioversio(Tunniste)]
    public class AsetuksetVapautusTesti : AsetuksetEvdanor
    {
        /// <summary>
        /// The tag shared by the Konfiguraatioversio attribute and the test that switches to this
        /// settings class.
        /// </summary>
        public const string Tunniste = "VapautusTesti";
        /// <summary>
        /// Overrides the flag that shows the exemption link on the fee page.
        /// </summary>
        public override bool NaytetaanJasenmaksuvapautusilmoitus => true;
    }
}
