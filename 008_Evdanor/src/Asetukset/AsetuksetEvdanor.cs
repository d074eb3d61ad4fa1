/*
 * Defines the Evdanor configuration: image paths, supported languages, login texts and links,
 * service URLs, payment provider and the feature flags that switch shared screens on or off.
 * Text-valued settings fetch their strings from LanguageManagerEvdanor.CustomContent or
 * LanguageManager.Labels each time they are read instead of storing them. The three protected
 * factory methods at the end give the base class the Evdanor style settings, text settings and
 * page manager, which is how the other Evdanor classes come into use.
 */
using KiltaMobiili;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using System;
using System.Collections.Generic;
using System.Linq;
using Evdanor.Language;
using Xamarin.Forms;

namespace Evdanor.Asetukset
{
    /// <summary>
    /// Registers this class as the settings set named "Evdanor"; it overrides only what differs
    /// from AsetuksetBase and inherits every other value.
    /// </summary>
    [Konfiguraatioversio("Evdanor")]
    public class AsetuksetEvdanor : AsetuksetBase
    {
        #region Ulkoasu

        /// <summary>
        /// Each image path is the base class's Kuvakansio folder prefix joined with a file name, so
        /// the files must sit in that folder under these exact names.
        /// </summary>
        public override string Taustakuva => Kuvakansio + "Tausta.png";
        public override string KuvaJasenkortti => Kuvakansio + "jasenkortti.png";
        public override string KuvaJasenkorttiTakapuoli => Kuvakansio + "jasenkorttitaka.png";

        public override string LoginLogo => Kuvakansio + "login_logo.png";

        #endregion

        #region Sovelluksen osat
        public override PaymentProvider Maksupalveluntarjoaja => PaymentProvider.Bambora;

        /// <summary>
        /// A new array is built on every read, listing Finnish, then Swedish, then English.
        /// </summary>
        public override Kieli[] TuetutKielet => new[]
        {
            Kieli.Suomi,
            Kieli.Ruotsi,
            Kieli.Englanti
        };

        /// <summary>
        /// Both login info texts and their link captions are expression-bodied, so they return
        /// whatever LanguageManagerEvdanor.CustomContent holds at the moment of reading.
        /// </summary>
        public override string KirjautumisenInfoTeksti => LanguageManagerEvdanor.CustomContent.KirjautumisenInfoTeksti;
        public override string KirjautumisenLinkinTeksti => LanguageManagerEvdanor.CustomContent.KirjautumisenInfoUrlTeksti;

        public override string KirjautumisenInfoTeksti2 => LanguageManagerEvdanor.CustomContent.UnohtuikoSalasana;
        public override string KirjautumisenLinkinTeksti2 => LanguageManagerEvdanor.CustomContent.UudenSalasananTilaus;

        public override string Sovellusnimi => "Evdanor";
        public override string AppCenterIosId => "YOUR_APPCENTER_IOS_ID";
        public override string AppCenterAndroidId => "YOUR_APPCENTER_ANDROID_ID";

        /// <summary>
        /// The user name field gets the numeric keyboard, while the password keeps the full text
        /// keyboard.
        /// </summary>
        public override Keyboard KayttajatunnuksenNappaimistotyyppi => Keyboard.Numeric;
        public override Keyboard SalasananNappaimistotyyppi => Keyboard.Text;

        /// <summary>
        /// Builds the card text as four lines: full name, the labelled member number, an empty
        /// line, and the Ammattiosasto label followed by the value of the extra field keyed
        /// AoTunnus. If Lisakentat is null or has no AoTunnus entry, the null-conditional chain
        /// yields null, and the last line ends right after the colon and space. For member number
        /// 1234 and AoTunnus 56, the second and fourth lines read "&lt;label&gt;: 1234" and
        /// "&lt;label&gt;: 56". t itself must not be null, because KokoNimi is read without a
        /// check.
        /// </summary>
        public override string JasenkorttiKuvanTeksti(Taho t)
        {
            return t.KokoNimi + Environment.NewLine
                + LanguageManager.Labels.Jasennumero + ": "+ t.Jasentunniste + Environment.NewLine
                + Environment.NewLine
                + LanguageManagerEvdanor.CustomContent.Ammattiosasto + ": " + t.Lisakentat?.FirstOrDefault(x => x.Key == "AoTunnus")?.Value;
        }

        public override string KirjautumisenLinkki => "https://www.member-union.example/liity";
        public override string KirjautumisenLinkki2 => "https://sso.member-union.example/module.php/selfregister/lostPassword.php";
        /// <summary>
        /// The feed and API addresses go through the base HaeOsoite helper instead of being
        /// returned as literals; the feed call also passes true as its second argument.
        /// </summary>
        public override string UutisetRSSFeedUrl => HaeOsoite("https://www.member-union.example/fi/appfeed.xml", true);
        public override string LiittymislomakeUrlSuosittelja => "https://join.member-union.example/liittymislomake";
        /// <summary>
        /// This member is static rather than an override, so code that reads settings through
        /// AsetuksetBase cannot reach it; it has to be read through AsetuksetEvdanor by name.
        /// </summary>
        public static string LiittymislomakeOpiskelijaUrlSuosittelja => "https://join.member-union.example/liittymislomake_opiskelija";
        public override string TapahtumaIlmoUrl() => string.Empty;


        #endregion

        #region API-ominaisuudet

        public override string WebApiUrl => HaeOsoite("https://mobilecard.member-union.example/v4/api/");
        public override string AbstractedStoreUrl => "https://app.member-union.example/";

        public override bool OAuthLoginInUse => true;
        public override bool KyselyjenTilausKaytossa => false;
        public override bool KyselytKaytossa => false;
        public override bool ServerLogoffEnabled => true;

        public override bool PushviestitKaytossa => true;

        public override bool JasenpalveluntarjoajanEdutKaytossa => true;

        public override bool JasenetujenKategoriatListaNakymana => false;

        /// <summary>
        /// Member number and member association are the fields listed as not editable; each read
        /// returns a new array.
        /// </summary>
        public override IEnumerable<MuokattavaJasentieto> EiMuokattavatJasentiedot => new[]
        {
            MuokattavaJasentieto.Jasennumero,
            MuokattavaJasentieto.Jasenyhdistys
        };

        /// <summary>
        /// Registration status and e-mail are the member fields listed as not mandatory.
        /// </summary>
        public override IEnumerable<Jasentieto> EiPakollinenJasentieto => new[]
        {
            Jasentieto.Rekisteritilanne,
            Jasentieto.Sahkoposti
        };

        public override bool YhdistysLogotRESTKaytossa => false;

        public override bool ViivakoodiKortinTakana => true;
        public override bool NaytetaanKayttajanJasenmaksut => true;
        public override bool AjastetutHautKaytossa => true;
        public override bool ViestitKaytossa => true;
        public override bool Email2Kaytossa => true;

        #endregion

        #region Asetukset

        public override bool IsAdvancedLogin => true;
        public override bool ViivakoodiKaytossa => true; 
        public override bool NaytaYhdistyksenHenkilotYhteystiedoissa => true;
        public override bool JasentietojenMuokkausKaytossa => true; 
        public override bool JasenenMatkapuhelinnumeronMuokkausKaytossa => true;
        /// <summary>
        /// Benefits are grouped by Ammattiosastot, which matches the Ammattiosasto wording used in
        /// the card text and in TekstiasetuksetEvdanor.
        /// </summary>
        public override KaytossaOlevatEdut KaytossaOlevatEdut => KaytossaOlevatEdut.Ammattiosastot;
        public override bool YhdistyskohtaisetEdutPaavalikossa => true;
        public override bool YhdistystiedotvalilehtiKaytossa => false; 
        public override bool NaytaLuottamustoimihenkilotYhteystiedoissa => true; 
        public override TapahtumaIlmoTyyppi TapahtumaIlmoittautumisenTyyppi => TapahtumaIlmoTyyppi.CheckBox;
        public override bool HuomiotKaytossa => true;
        public override bool AvaaUutisetOletuksenaUutisetJaTapahtumatSivulla => true;
        public override bool VaaditaankoPuhelimenLukitus => false;
        public override bool JaaSovellusKaytossa => true;
        public override bool SuositteleJasenyyttaKaytossa => true;
        public override bool LiitaUusiJasenKaytossa => true;

        #endregion

        /// <summary>
        /// These three overrides plug the Evdanor style, text and page-manager classes into the
        /// base settings, and each call returns a new instance.
        /// </summary>
        protected override Tyyliasetukset LuoTyyliasetukset() => new TyyliasetuksetEvdanor();

        protected override Tekstiasetukset LuoTekstiasetukset() => new TekstiasetuksetEvdanor();

        protected override PageManager GetPageManager() => new Evdanor.AppComponents.PageManagerEvdanor();
    }
}
