using KiltaMobiili.Language;
using Xamarin.Forms;

namespace KiltaMobiili.Asetukset
{
    /// <summary>Määrittelee sovelluksessa käytettävien tekstien arvot.
    /// Eri arvot määritellään perittävässä luokassa.</summary>
    public class Tekstiasetukset
    {
        protected Labels Labels => LanguageManager.Labels;
        protected Messages Messages => LanguageManager.Messages;
        //Login
        public virtual string KirjautuminenKtOtsikko => Labels.Kayttajatunnus;
        public virtual string KirjautuminenPwOtsikko => Labels.Salasana;
        public virtual string LoginTilaaTunnukset => Labels.Tilaatunnus;

        //Page Titles
        public virtual string OtsikkoEtusivuOmatTiedot => Labels.OmatTietoni;
        public virtual string OtsikkoEtusivuKaikkiEdut => Labels.EdutJaAlennukset;
        public virtual string OtsikkoEtusivuLiitonEdut => Labels.ValtakunnallisetEdut;
        public virtual string OtsikkoEtusivuYhdistyksenEdut => Labels.YhdistyskohtaisetEdut;
        public virtual string OtsikkoEtusivuUutisetJaTapahtumat => Labels.UutisetJaTapahtumat;
        public virtual string OtsikkoEtusivuUutiset => Labels.Uutiset;
        public virtual string OtsikkoEtusivuJasenmaksut => Labels.Jasenmaksut;
        public virtual string OtsikkoEtusivuTapahtumat => Labels.Tapahtumat;
        public virtual string OtsikkoEtusivuViestit => Labels.Viestit;
        public virtual string OtsikkoEtusivutYhteystiedot => Labels.Yhteystiedot;
        public virtual string OtsikkoEtusivuPalautelomake => Labels.Palautelomake;
        public virtual string OtsikkoEtusivuMateriaalit => Labels.Materiaalit;
        public virtual string OtsikkoEtusivKyselyjenTilaus => Labels.TilaaKysely;
        public virtual string OtsikkoEtusivuSuositteleJasenyytta => Labels.SuositteleJasenyytta;
        public virtual string OtsikkoEtusivuLiitaJasen => Labels.LiitaJasen;
        public virtual string OtsikkoEtusivuJaaSovellus => Labels.JaaSovellus;

        //Page Subtitles
        public virtual string KuvausEtusivuOmatTiedot => Messages.JasentietoniMaksuniJaYhteyshenkiloni;
        public virtual string KuvausEtusivuKaikkiEdut => Messages.HyodynnaJasenedutJaAlennukset;
        public virtual string KuvausEtusivuLiitonEdut => Messages.HyodynnaJasenedutJaAlennukset;
        public virtual string KuvausEtusivuYhdistyksenEdut => Messages.TarkasteleYhdistyskohtaisiaEtuja;
        public virtual string KuvausEtusivuUutisetJaTapahtumat => Messages.PysyAjantasallaJaLiityTapahtumiin;
        public virtual string KuvausEtusivuUutiset => Messages.LueUusimmatUutiset;
        public virtual string KuvausEtusivuJasenmaksut => Messages.LaskeJaMaksaJasenmaksut;
        public virtual string KuvausEtusivuTapahtumat => Messages.PysyAjantasallaJaLiityTapahtumiin;
        public virtual string KuvausEtusivuViestit => Messages.LueSaapuneitaViesteja;
        public virtual string KuvausEtusivuYhteystiedot => Messages.LoydaPalvelunumerommeJaLinkit;
        public virtual string KuvausEtusivuPalautelomake => Labels.AnnaPalautetta;
        public virtual string KuvausEtusivuMateriaalit => Messages.MateriaalitKuvaus;
        public virtual string KuvausEtusivuKyselyjenTilaus => Messages.TilaaKuvaus;
        public virtual string KuvausEtusivuSuositteleJasenyytta => Messages.SuositteleJasenyyttaKuvaus;
        public virtual string KuvausEtusivuLiitaJasen => Messages.LiitaJasenKuvaus;
        public virtual string KuvausEtusivuJaaSovellus => Messages.JaaSovellusKuvaus;

        //OmatTiedot
        public virtual string OmatTiedotTallennettuViesti => Messages.TiedotTallennettu;
        public virtual string OmatTiedotOtsikkoTeksti => Labels.OmatTietoni;

        public virtual string JasenkorttiTiedotLatautuvat => Messages.TiedotLatautuvat;
        public virtual string JasenkorttiJasenkorttiVuosi => Labels.JasenkorttiVuosi;
        public virtual string JasenkorttiEiJasenyyksia => Messages.EiJasenyyksia;
        public virtual string GetPageTitleJasenedut(bool liitonEdut, bool yhdistystenEdut, bool alueellisetEdut = false)
        {
            if (yhdistystenEdut && !liitonEdut)
                return OtsikkoEtusivuYhdistyksenEdut;
            if (alueellisetEdut)
                return Labels.AlueellisetEdut;
            return Labels.EdutJaAlennukset;
        }

        public virtual string GetMsgJasenetujaEiSaatavilla(bool liitonEdut, bool yhdistystenEdut, bool alueEdut = false)
        {
            return Messages.JasenetujaEiSaatavilla;
        }

        public virtual string JasenyhdistyksetOtsikko => Labels.Yhdistystiedot;
        public virtual string YhteystiedotHaettuNolla => Labels.YhteystietojaEiOle;
        public virtual string YhteystiedotHaettuVirhe => Labels.YhteystietojaEiSaatavilla;
        public virtual string YhteystiedotYllapitoTab => Labels.Yhteystiedot;
        public virtual string YhteystiedotLuottamustoimetTab => Labels.Luottamustoimi;
        public virtual string YhtestiedotLinkitTab => Labels.Linkit;
        public virtual string JasenyhdistyksetLinkkiOtsikko => Labels.YhdistystiedotLinkki;

        public virtual string Jasenyhdistys => Labels.Jasenyhdistys;
        public virtual string TutustuEtuihinPainike => Labels.TutustuEtuihin;
        public virtual string KaytaEtuPainike => Labels.KaytaEtu;
        public virtual string KaytettyEtuPainike => Labels.KaytettyEtu;
        public virtual string OsallistuArvontaanPainike => Labels.OsallistuArvontaan;
        public virtual string PuhelinOtsikko => Labels.Puhelin;
        public virtual string MatkapuhelinOtsikko => Labels.Matkapuhelin;
        public virtual string TitleJasentiedotEditMaa => Labels.ValitseMaa;

        public virtual string EpaonnistunutKirjautuminen => Messages.EpaonnistunutKirjautuminen;

        public virtual string SiirryPalveluun => Labels.SiirryPalveluun;
        public virtual string LueLisaa => Labels.LueLisaa;

        public virtual string JasenmaksutSelite => Labels.JasenmaksutSelite;
        public virtual string JasenmaksutSelite2 => Labels.JasenmaksutSelite2;
        public virtual string JasenmaksuLaskuriSeliteSuuruus => Messages.JasenmaksunSuuruus;
        public virtual string JasenmaksuLaskuriSeliteJasenmaksu => Messages.PalkansaajanJasenmaksu;
        public virtual string JasenmaksuLaskuriSeliteJasenmaksuAlaraja => Messages.PalkansaajanJasenmaksunAlaraja;
        public virtual string JasenmaksuLaskuriSeliteJasenmaksuYlaraja => Messages.PalkansaajanJasenmaksunYlaraja;
        public virtual string JasenmaksuLaskuriSeliteYrittajaSuuruus => Messages.YrittajaJasenmaksunSuuruus;

        public virtual string EiAnsiomerkkitietojaNaytettavissa => Labels.EiAnsiomerkkitietojaNaytettavissa;
        public virtual string Myonnetty => Labels.Myonnetty;
        public virtual string HetunLoppuosa => Labels.HetunLoppuosa;

        public virtual string ShareEtusivuJaaSovellusOtsikko => Labels.JaaSovellusOtsikko;
        public virtual string ShareEtusivuJaaSovellusTeksti => Messages.JaaSovellusTeksti;
        public virtual string ShareEtusivuSuositteleJasenyysOtsikko => Labels.SuositteleJasenyyttaOtsikko;
        public virtual string ShareEtusivuSuositteleJasenyysTeksti => Messages.SuositteleJasenyysTeksti;
        public virtual string ViestitAvaaViesti => Labels.AvaaViesti;

        //Webview titles
        public virtual string PaytrailPageHeader => Labels.PaytrailPageHeader;
        public virtual string CheckoutPageHeader => Labels.CheckoutPageHeader;
        public virtual string NordeaConnectPageHeader => Labels.NordeaConnectPageHeader;

        public virtual string IconEtusivuHuomio => "\uf12a"; // Label.Label = fa-exclamation: [f12a] Font Awesome 5 Free
        public virtual string IconEtusivuOmatTiedot => "\uf2bb"; // Label.Label = fa-id-card: [f2bb] Font Awesome 5 Free
        public virtual string IconEtusivuUutisetJaTapahtumat => "\uf1ea"; // Label.Label = fa-newspaper: [f1ea] Font Awesome 5 Free
        public virtual string IconEtusivuUutiset => "\uf1ea"; // Label.Label = fa-newspaper: [f1ea] Font Awesome 5 Free
        public virtual string IconEtusivuTapahtumat => "\uf073"; // Label.Label = fa-calendar-alt: [f073] Font Awesome 5 Free
        public virtual string IconEtusivuJasentiedotteet => "\uf0a1"; // Label.Label = fa-bullhorn: [f0a1] Font Awesome 5 Free
        public virtual string IconEtusivuYhteystiedot => "\uf095"; // Label.Label = fa-phone: [f095] Font Awesome 5 Free
        public virtual string IconEtusivuViestit => "\uf075"; // Label.Label = fa-comment: [f075] Font Awesome 5 Free
        public virtual string IconEtusivuMateriaalit => "\uf660";
        public virtual string IconEtusivuKaikkiEdut => "\uf4d3"; // Font Awesome 5 Free PoC.Dog: piggy-bank
        public virtual string IconEtusivuLiitonEdut => "\uf4d3"; // Font Awesome 5 Free PoC.Dog: piggy-bank
        public virtual string IconEtusivuYhdistyksenEdut => "\uf663";
        public virtual string IconEtusivuPalauteLomake => "\uf0e0"; // Label.Label = fa-envelope: [f0e0] Font Awesome 5 Free
        public virtual string IconEtusivuSuositteleJasenyytta => "\uf164"; // Label.Label = fa-thumbs-up: [f164] Font Awesome 5 Free
        public virtual string IconEtusivuLiitaJasen => "\uf234"; // Label.Label = fa-user-plus: [f234] Font Awesome 5 Free
        public virtual string IconEtusivuJaaSovellus => "\uf14d"; // Label.Label = fa-share-square: [f14d] Font Awesome 5 Free
        public virtual string IconEtusivuVakuutus => "\uf47c"; // Label.Label = fa-user-shield: [f505] Font Awesome 5 Free <=> fa-user-shield: [f47c] Font Awesome 5 Free
        public virtual string IconEtusivuJasenmaksu => "\uf4d3"; // Label.Label = fa-piggy-bank: [f4d3] Font Awesome 5 Free

        public virtual string IconTapahtumat => "\uf073"; // Label.Label = fa-calendar-alt: [f073] Font Awesome 5 Free
        public virtual string IconTapahtumaAika => "\uf017"; // Label.Label = fa-clock: [f017] Font Awesome 5 Free
        public virtual string IconTapahtumaOsoite => "\uf124"; // Label.Label = fa-location-arrow: [f124] Font Awesome 5 Free
        public virtual string IconTapahtumaPaikka => "\uf3c5"; // Label.Label = fa-map-marker-alt: [f3c5] Font Awesome 5 Free
        public virtual string IconTapahtumaJarjestaja => "\uf1ad"; // Label.Label = fa-building: [f1ad] Font Awesome 5 Free
        public virtual string IconTapahtumaKuvaus => "\uf036"; // Label.Label = fa-align-left: [f036] Font Awesome 5 Free
        public virtual string IconTapahtumaLisatieto => "\uf036"; // Label.Label = fa-align-left: [f036] Font Awesome 5 Free

        public virtual string IconPaloTapahtuma => "\uf06d"; // Label.Label = fa-fire: [f06d] Font Awesome 5 Free
        public virtual string IconAnsiomerkki => "\uf091"; // Label.Label = fa-trophy: [f091] Font Awesome 5 Free
        public virtual string IconLehdenNimi => "\uF007"; // Label.Label = fa-user: [f007] Font Awesome 5 Free
        public virtual string IconLehdenTilauksenAloitus => "\uF1EA";// Label.Label = fa-newspaper: [f1ea] Font Awesome 5 Free
        public virtual string IconMateriaalitLaji => "\uF07B";//Label.Label = fa-folder: [f07b] Font Awesome 5 Free
        public virtual string IconMateriaalitMateriaali => "\uF15C";// Label.Label = fa-file-alt: [f15c] Font Awesome 5 Free
        public virtual string IconEtusivuKyselyjenTilaus => "\uF0FE"; // Label.Label = fa-plus-square: [f0fe] Font Awesome 5 Free
        public virtual string IconYhteystiedotFacebook => "\uF082";// Label.Label = fa-facebook-square: [f082] Font Awesome 5 Brands
        public virtual string IconYhteystiedotTwitter => "\uF081";// Label.Label = fa-twitter-square: [f081] Font Awesome 5 Brands
        public virtual string IconYhteystiedotInstagram => "\uF16D";// Label.Label = fa-instagram: [f16d] Font Awesome 5 Brands
        public virtual string IconNuoli => "\uF0A9";//Label.Label = fa-arrow-alt-circle-right: [f0a9] Font Awesome 5 Free
        public virtual string IconUlkoinenLinkki => "\uF35D"; // Label.Label = fa-external-link-alt: [f35d] Font Awesome 5 Free
        public virtual string IconOmatTiedotNimi => "\uf007"; // Label.Label = fa-user: [f007] Font Awesome 5 Free
        public virtual string IconOmatTiedotOrganisaatio => "\uF007";// Label.Label = fa-user: [f007] Font Awesome 5 Free
        public virtual string IconOmatTiedotTitteli => "\uf007"; // Label.Label = fa-user: [f007] Font Awesome 5 Free
        public virtual string IconOmatTiedotJasNro => "\uf09D"; // Label.Label = fa-credit-card: [f09d] Font Awesome 5 Free
        public virtual string IconOmatTiedotOsoite => "\uf80b";
        public virtual string IconOmatTiedotMaa => "\uf024"; // Label.Label = fa-flag: [f024] Font Awesome 5 Free
        public virtual string IconOmatTiedotPuhelin => "\uf095"; // Label.Label = fa-phone: [f095] Font Awesome 5 Free
        public virtual string IconOmatTiedotMatkapuhelin => "\uf3cd"; // Label.Label = fa-mobile-alt: [f3cd] Font Awesome 5 Free
        public virtual string IconOmatTiedotSahkoposti1 => "\uf0e0"; // Label.Label = fa-envelope: [f0e0] Font Awesome 5 Free
        public virtual string IconOmatTiedotSahkoposti2 => "\uf0e0"; // Label.Label = fa-envelope: [f0e0] Font Awesome 5 Free
        public virtual string IconOmatTiedotSyntymavuosi => "\uf1ad"; // Label.Label = fa-building: [f1ad] Font Awesome 5 Free
        public virtual string IconOmatTiedotYtunnus => "\uF275";
        public virtual string IconOmatTiedotJasenyhdistysWww => "\uF0AC"; // Label.Label = fa-globe : fa-globe-asia: [f57e] Font Awesome 5 Free <=> fa-globe-europe: [f7a2] Font Awesome 5 Free <=> fa-globe-africa: [f57c] Font Awesome 5 Free <=> fa-globe-americas: [f57d] Font Awesome 5 Free <=> fa-globe: [f0ac] Font Awesome 5 Free
        public virtual string IconOmatTiedotJasenlaji => "\uF09D";// fa-credit-card
        public virtual string IconOmattiedotUutiskirje => "\uF0E0"; // Label.Label = fa-envelope: [f0e0] Font Awesome 5 Free


        public virtual string IconYhdistysTiedotNimi => "\uf80b";
        public virtual string IconYhdistysTiedotJasenlaji => "\uf09d"; // Label.Label = fa-credit-card: [f09d] Font Awesome 5 Free
        public virtual string IconYhdistysTiedotLiittymispvm => "\uf073"; // Label.Label = fa-calendar-alt: [f073] Font Awesome 5 Free

        public virtual string IconVanhaYhdistysTiedotYhdistys => "\uf1ad"; // Label.Label = fa-building: [f1ad] Font Awesome 5 Free
        public virtual string IconVanhaYhdistysTiedotJasenlaji => "\uf09d"; // Label.Label = fa-credit-card: [f09d] Font Awesome 5 Free
        public virtual string IconVanhaYhdistysTiedotLisatiedot => "\uf05a"; // Label.Label = fa-info-circle: [f05a] Font Awesome 5 Free
        public virtual string IconVanhaYhdistysTiedotRooliNimi => "\uf007"; // Label.Label = fa-user: [f007] Font Awesome 5 Free
        public virtual string IconVanhaYhdistysTiedotVerkkosivut => "\uf0ac"; // Label.Label = fa-globe : fa-globe-asia: [f57e] Font Awesome 5 Free <=> fa-globe-europe: [f7a2] Font Awesome 5 Free <=> fa-globe-africa: [f57c] Font Awesome 5 Free <=> fa-globe-americas: [f57d] Font Awesome 5 Free <=> fa-globe: [f0ac] Font Awesome 5 Free

        public virtual string IconLuottamustoimetTehtava => "\uf0c0"; // Label.Label = fa-users : fa-users: [f0c0] Font Awesome 5 Free <=> fa-users-cog: [f509] Font Awesome 5 Free
        public virtual string IconLuottamustoimetOrganisaatio => "\uf1ad"; // Label.Label = fa-building: [f1ad] Font Awesome 5 Free
        public virtual string IconLuottamustoimetAlkupvm => "\uf073"; // Label.Label = fa-calendar-alt: [f073] Font Awesome 5 Free

        public virtual string IconJasenetuKategoriat => "\uf055";// Label.Label = fa-plus-circle: [f055] Font Awesome 5 Free

        public virtual string IconTilaaKyselyPoista => "\uF1F8"; // Label.Label = fa-trash: [f1f8] Font Awesome 5 Free
        public virtual string IconPaloTapahtumaItemAdded => "\uf560";
    }
}
