// Member benefits: the pages of the PageManager benefit getters (regional with the choice of
// areas, association, national, both, one tab, the choice page, all as a list, categories as a list),
// a category's providers, a provider's benefits, using a limited benefit or a draw (409 when used up)
// and a provider's address through the launcher.
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidPhone;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// The tests log in through Harness and share its in-process server Store, so the helpers below
    /// reset and count benefit usages directly in that store between taps.
    /// </summary>
    public class EdutTests
    {
        /// <summary>
        /// Reads the label texts on the phone's own thread through Invoke, so the tests tap and
        /// wait for the same strings the app shows instead of hard-coded copies.
        /// </summary>
        static Labels Tekstit(Phone phone) => phone.Invoke(() => LanguageManager.Labels);

        /// <summary>
        /// Button captions come from the active settings, so they are read at run time, and callers
        /// upper-case them to match how the screen shows them.
        /// </summary>
        static Tekstiasetukset Asetustekstit(Phone phone) => phone.Invoke(() => AsetuksetBase.HaeAsetukset().Tekstit);

        /// <summary>
        /// Removes every stored usage that matches both TahoId and Id, so a test that counts usages
        /// starts at zero whatever earlier tests or runs left behind. The lock is taken because the
        /// server handles requests on its own threads and locks the same store.
        /// </summary>
        static void PoistaKaytot(int tahoId, int tarjoajaId)
        {
            lock (Harness.Store)
                Harness.Store.Etujenkaytot.RemoveAll(x => x.TahoId == tahoId && x.Id == tarjoajaId);
        }

        /// <summary>
        /// Counts the usages with the same TahoId and Id match as PoistaKaytot, under the same
        /// lock.
        /// </summary>
        static int Kaytot(int tahoId, int tarjoajaId)
        {
            lock (Harness.Store)
                return Harness.Store.Etujenkaytot.Count(x => x.TahoId == tahoId && x.Id == tarjoajaId);
        }

        [Fact]
        public async Task Garvivel_AlueellisetEdutOmaltaAlueeltaJaAlueenValinta()
        {
            var phone = await Harness.LoginGarvivel();

            // After login the regional benefits open for the user's own area, Uusimaa, and that
            // area's list must not show a provider from another area.
            phone.Tap("ALUEELLISET EDUT");
            var sivu = phone.WaitForPage("EdutJaAlennuksetMain");
            var ruutu = phone.WaitFor("Rengasliike Pyörä");
            // The stand-in's screen heads with the tab's title; the toolbar shows the page's own.
            Assert.EndsWith(" - Uusimaa", phone.Invoke(() => sivu.Title));
            Assert.Contains("[Autoilu]", ruutu);
            Assert.DoesNotContain("Katsastus Kulma", ruutu);

            phone.TapWhenEnabled("Näytä alueet");
            Assert.Contains("Pohjois-Pohjanmaa", phone.WaitFor("Pirkanmaa"));
            // Choosing Pirkanmaa swaps the list. That area has no providers in the store, so the
            // page shows the no-benefits message, the title ends with the new area, and the
            // previous area's provider is gone.
            phone.Answer("Pirkanmaa");
            ruutu = phone.WaitFor(phone.Invoke(() => LanguageManager.Messages.JasenetujaEiSaatavilla));
            Assert.EndsWith(" - Pirkanmaa", phone.Invoke(() => sivu.Title));
            Assert.DoesNotContain("Rengasliike Pyörä", ruutu);
        }

        [Fact]
        public async Task Garvivel_YhdistyksenArvontaanOsallistutaanKerran()
        {
            // Clears earlier entries so that the first tap below is the first entry and the count
            // reaches exactly 1.
            PoistaKaytot(201, 5);
            var phone = await Harness.LoginGarvivel();
            var tekstit = Tekstit(phone);

            phone.Tap("YHDISTYKSEN EDUT");
            phone.WaitFor("Keilahalli Kaato");
            phone.Tap(Asetustekstit(phone).OsallistuArvontaanPainike.ToUpper());
            phone.WaitFor(tekstit.OnneaArvontaan);
            phone.Answer(tekstit.Ok);
            Assert.Equal(1, Kaytot(201, 5));

            // A second tap on the same draw gets the already-entered message, and the count must
            // stay at 1, so the server records no second entry.
            phone.Tap(Asetustekstit(phone).OsallistuArvontaanPainike.ToUpper());
            phone.WaitFor(tekstit.ArvontaanJoOsallistuttu);
            phone.Answer(tekstit.Ok);
            Assert.Equal(1, Kaytot(201, 5));
        }

        [Fact]
        public async Task Evdanor_RajoitettuEtuVahvistetaanKirjataanJaLoppuunKaytettyKerrotaan()
        {
            PoistaKaytot(101, 3);
            var phone = await Harness.LoginEvdanor();
            var tekstit = Tekstit(phone);
            var kayta = Asetustekstit(phone).KaytaEtuPainike.ToUpper();

            phone.Tap(Asetustekstit(phone).OtsikkoEtusivuYhdistyksenEdut);
            phone.WaitForPage("EdutJaAlennuksetMain");
            phone.WaitFor("Kuntosali Voima");
            // The first tap is answered with Cancel at the confirmation, which names the provider.
            // Nothing may be recorded, so the count stays at 0.
            phone.Tap(kayta);
            phone.WaitFor(string.Format(phone.Invoke(() => LanguageManager.Messages.JasenedunVarmistus), "Kuntosali Voima"));
            phone.Answer(tekstit.Cancel);
            Assert.Equal(0, Kaytot(101, 3));

            // The second tap is confirmed with Ok, which records one usage and shows the
            // used-benefit feedback.
            phone.Tap(kayta);
            phone.Answer(tekstit.Ok);
            phone.WaitFor(tekstit.JasenetuKaytettyFeedbackTitle);
            phone.Answer(tekstit.Ok);
            Assert.Equal(1, Kaytot(101, 3));

            // After use, the button shows the KaytettyEtuPainike caption. Only its text before the
            // first '{' is matched, trimmed and upper-cased. Confirming again is refused (409 from
            // the server), the used-up message appears, and the count stays at 1.
            phone.Tap(Asetustekstit(phone).KaytettyEtuPainike.ToUpper().Split('{')[0].Trim());
            phone.Answer(tekstit.Ok);
            phone.WaitFor(tekstit.JasenetuKaytettyLoppuun);
            phone.Answer(tekstit.Ok);
            Assert.Equal(1, Kaytot(101, 3));
        }

        [Fact]
        public async Task Evdanor_TarjoajanEdutAvautuvatJaOsoiteAvautuuKaynnistimella()
        {
            var phone = await Harness.LoginEvdanor();
            // Opens the national benefits page straight from its PageManager getter instead of
            // going through the home screen.
            Avaa(phone, () => AsetuksetBase.HaeAsetukset().PageManager.GetBenefitsPageValtakunnalliset());

            phone.WaitFor("Hotelli Aurora");
            phone.Tap(Asetustekstit(phone).SiirryPalveluun.ToUpper());
            // SiirryPalveluun must hand the provider's web address to the launcher.
            UutisetJaTapahtumatTests.OdotaAvattu("https://hotelli-aurora.example/");

            phone.Tap("Vakuutukset");
            phone.WaitFor("Vakuutusyhtiö Turva");
            // LueLisaa opens the provider's own Jasenedut page, and tapping one of its benefits
            // sends that benefit's address to the launcher.
            phone.Tap(Asetustekstit(phone).LueLisaa.ToUpper());
            phone.WaitForPage("Jasenedut");
            phone.WaitFor("Kotivakuutus -10 %");
            phone.Tap("Kotivakuutus -10 %");
            UutisetJaTapahtumatTests.OdotaAvattu("https://turva.example/jasen");
        }

        [Fact]
        public async Task Evdanor_MuidenHakijoidenSivut()
        {
            var phone = await Harness.LoginEvdanor();
            var pm = phone.Invoke(() => AsetuksetBase.HaeAsetukset().PageManager);

            // Both: the union's and the association's categories as tabs.
            Avaa(phone, pm.GetBenefitsPageMolemmat);
            Assert.Contains("tabs: [Matkailu ja majoitus] | Vakuutukset | Liikunta ja vapaa-aika", phone.WaitFor("Hotelli Aurora"));
            phone.Tap("Liikunta ja vapaa-aika");
            phone.WaitFor("Kuntosali Voima");
            phone.Back();

            // One chosen tab.
            Avaa(phone, () => pm.GetBenefitsPageSpecific("Vakuutukset"));
            Assert.Contains("[Vakuutukset]", phone.WaitFor("Vakuutusyhtiö Turva"));
            phone.Back();

            // The choice page leads to the national benefits.
            Avaa(phone, pm.GetBenefitsPageValinta);
            phone.WaitFor(Tekstit(phone).AlueellisetEdut);
            phone.Tap(Tekstit(phone).ValtakunnallisetEdut);
            phone.WaitForPage("EdutJaAlennuksetMain");
            // Reached through the choice page, the national page must not include the
            // association's category. The two Backs below leave the benefits page and then the
            // choice page.
            Assert.DoesNotContain("Liikunta ja vapaa-aika", phone.WaitFor("Hotelli Aurora"));
            phone.Back();
            phone.Back();

            // All as one list.
            Avaa(phone, pm.GetBenefitsAll);
            phone.WaitForPage("EdutKaikkiListana");
            var ruutu = phone.WaitFor("Kuntosali Voima");
            Assert.Contains("Hotelli Aurora", ruutu);
            Assert.Contains("Vakuutusyhtiö Turva", ruutu);
            phone.Back();

            // Categories as a list: a category lists its providers.
            Avaa(phone, () => new KiltaMobiili.Views.JasenetuKategoriat());
            phone.WaitFor("Matkailu ja majoitus");
            phone.Tap("Vakuutukset");
            phone.WaitForPage("EdutJaAlennuksetContent");
            Assert.DoesNotContain("Hotelli Aurora", phone.WaitFor("Vakuutusyhtiö Turva"));
        }

        [Fact]
        public async Task Evdanor_ValinnanYhdistyskohtaisetEdutOvatYhdistyksenJaTyhjaListaEiKaada()
        {
            // Maija's association (Helsingin osasto) has the gym; the union's first category is travel.
            var phone = await Harness.LoginEvdanor();
            Assert.Equal("Liikunta ja vapaa-aika", LataaEdut(phone, EtuKategoriat.Yhdistyskohtaiset)?.Nimi);

            // Liisa Laine's association (Tampereen osasto) has no benefits: no category, and no crash.
            phone = await Harness.LoginEvdanor("100103", "lintu103");
            Assert.Null(LataaEdut(phone, EtuKategoriat.Yhdistyskohtaiset));
            Assert.Empty(phone.Errors);

            // Offline the request fails and leaves no categories at all: no category, and no crash.
            phone.Online = false;
            try
            {
                Assert.Null(LataaEdut(phone, EtuKategoriat.Valtakunnalliset));
                Assert.Empty(phone.Errors);
            }
            finally
            {
                phone.Online = true;
            }
        }

        /// <summary>Loads a category of the choice page (EtuKategoria.LataaEdut) and returns its first benefit category once loaded.</summary>
        static JasenetukategoriaViewModel LataaEdut(Phone phone, EtuKategoriat id)
        {
            // A placeholder view model is set as Edut, and LataaEdut replaces it when loading
            // ends. Any change of reference, even to null as in the empty and offline cases, ends
            // the wait. A recorded error also ends it, and the callers then fail on Errors.
            var kesken = phone.Invoke(() => new JasenetukategoriaViewModel(new Jasenetukategoria(), null));
            var kategoria = new EtuKategoria { Id = id, Edut = kesken };
            phone.Invoke(kategoria.LataaEdut);
            Odota(() => kategoria.Edut != kesken || phone.Errors.Count > 0);
            return kategoria.Edut;
        }
    }
}
