/*
 * Defines this app's configuration by overriding AsetuksetBase members with fixed values. These
 * cover the supported languages Finnish and English, the app name, the local database file name,
 * feature switches and image file names. The feature switches control benefits, barcode, member
 * data editing, messages, push notifications and association tabs. Factory overrides plug in
 * PageManagerGarvivel and TyyliasetuksetGarvivel, and the web API address comes from HaeOsoite
 * applied to a default URL.
 */
using KiltaMobiili;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using Garvivel.AppComponents;
using Xamarin.Forms;

namespace Garvivel.Asetukset
{
    [Konfiguraatioversio("Garvivel")]
    public class AsetuksetGarvivel : AsetuksetBase
    {
        /// <summary>
        /// A new array is built on each read, so callers cannot alter a shared list.
        /// </summary>
        public override Kieli[] TuetutKielet { get => new Kieli[] { Kieli.Suomi, Kieli.Englanti };  }

        #region Yleiset asetukset

        public override string Sovellusnimi { get => "Esimerkkiliitto"; }

        public override string AppCenterIosId => "APP_CENTER_IOS_ID";

        public override string AppCenterAndroidId => "APP_CENTER_ANDROID_ID";

        public override string DbName => "fi.britefen.mobiilikortti.garvivel.db3";

       
        #endregion

        #region Navigointiin ja sisältöön vaikuttavat asetukset

        public override bool EdutJaAlennuksetKaytossa { get => true; }

        public override bool YhdistyskohtaisetEdutPaavalikossa { get => true; }

        public override KaytossaOlevatEdut KaytossaOlevatEdut { get => KaytossaOlevatEdut.Alueelliset; }

        #endregion

        #region Tapahtumaan liittyvät asetukset

        /// <summary>
        /// Returns null as the event sign-up URL.
        /// </summary>
        public override string TapahtumaIlmoUrl() => null;

        #endregion

        #region Tunnuksen tunnistamiseen liittyvät asetukset

        /// <summary>
        /// The literal is passed through HaeOsoite rather than returned directly, so the resolved
        /// address is whatever that base method gives for it.
        /// </summary>
        public override string WebApiUrl { get => HaeOsoite("https://membercard-api.example/v2/api/"); }

        public override string KirjautumisenLinkki { get => "http://www.association.example/"; }

        public override string KirjautumisenLinkinTeksti { get => "www.association.example";  }

        public override bool ViivakoodiKortinTakana { get => true; }

        public override bool ViivakoodiKaytossa { get => true;  }

        #endregion

        #region Jäsentietojen päivitykseen ja käyttäjien hallintaan

        public override bool JasentietojenMuokkausKaytossa { get => true; }

        public override bool ViestitKaytossa { get => false; }

        public override bool NaytetaanKayttajanLuottamustoimet { get => false; }

        public override bool NaytetaanLuottamustoimihenkilot { get => false; }

        public override bool PushviestitKaytossa { get => false; }
        #endregion

        #region Muiden asetusten asetukset

        public override bool IsAdvancedLogin { get => false; }

        public override bool YhdistystiedotvalilehtiKaytossa { get => false; }

        public override bool YhdistystiedotKortteinaValilehtiKaytossa { get => true; }

        public override bool NaytaYhdistyksenHenkilotYhteystiedoissa { get => false; }

        public override bool NaytaLuottamustoimihenkilotYhteystiedoissa { get => false; }

        public override bool Email2Kaytossa { get => false; }

        public override TapahtumaIlmoTyyppi TapahtumaIlmoittautumisenTyyppi { get => TapahtumaIlmoTyyppi.KutsumakuuTapahtumat; }
        #endregion

        /// <summary>
        /// Makes PageManagerGarvivel the page manager for this configuration, which is what DoLogin
        /// in SyotaKoodiViewModel reaches through asetukset.PageManager.
        /// </summary>
        protected override PageManager GetPageManager()
        {
            return new PageManagerGarvivel();
        }

        /// <summary>
        /// Makes TyyliasetuksetGarvivel the source of colours and login styling for this
        /// configuration.
        /// </summary>
        protected override Tyyliasetukset LuoTyyliasetukset()
        {
            return new TyyliasetuksetGarvivel();
        }

        public override bool OnkoGoogleAnalyticsKaytossa { get => false; }

       public override string KuvaJasenkortti
        {
            get
            {
                // Android gets GARVIVEL_kortti.png, and every other platform gets SKALkortti.png.
                return Device.RuntimePlatform == "Android" ? "GARVIVEL_kortti.png" : "SKALkortti.png";
            }
        }

        #region Kuvat

        public override string Kayttajakuva => "jasenkuva.png";

        public override string YhdistysKuva => "yhdistyskuva.png";

        /// <summary>
        /// Unlike its neighbours, this is not an override, so only code holding an
        /// AsetuksetGarvivel reference can read it.
        /// </summary>
        public string KayttajatiedotKuva => "kayttajatiedotkuva.png";

        /// <summary>
        /// Reuses LoginKuva, so both the background and the login image resolve to
        /// etusivutausta.png.
        /// </summary>
        public override string Taustakuva { get => LoginKuva; }

        public override string LoginKuva => "etusivutausta.png";


        #endregion Kuvat
    }
}
