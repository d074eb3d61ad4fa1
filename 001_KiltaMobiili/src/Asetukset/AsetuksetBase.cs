/*
 * Defines every application setting as a virtual member with a default value. At run time it picks
 * the one brand subclass whose [Konfiguraatioversio] attribute accepts the identifier in
 * Konfiguraatiotunniste. HaeAsetukset finds that class by reflection over the loaded assemblies
 * and creates it with its parameterless constructor. It keeps the instance, under a lock, until
 * the identifier changes. Each instance creates its PageManager, style settings and text settings
 * lazily through overridable factory methods. HaeOsoite lets environment variables redirect the
 * web API and news feed addresses.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace KiltaMobiili.Asetukset
{
    /// <summary>Määrittelee sovelluksen asetukset ja niiden oletusarvot.
    /// Brändin asetusluokka perii tämän, merkitään attribuutilla [Konfiguraatioversio]
    /// ja ylikirjoittaa vain oletuksista poikkeavat arvot.</summary>
    public abstract class AsetuksetBase
    {
        /// <summary>
        /// Guards the cached instance and its identifier, so that concurrent first calls create one
        /// instance and the two fields always change together.
        /// </summary>
        private static readonly object lukko = new object();
        /// <summary>
        /// Cached settings instance; it stays null until the first call to HaeAsetukset that
        /// succeeds.
        /// </summary>
        private static AsetuksetBase asetukset;
        /// <summary>
        /// Identifier the cached instance was created for, compared with Konfiguraatiotunniste on
        /// every call to detect a switch.
        /// </summary>
        private static string asetustenTunniste;

        /// <summary>
        /// These three caches are per instance and filled on first access by the Osat properties. A
        /// new instance created after an identifier switch starts with all three empty.
        /// </summary>
        private PageManager pageManager;
        private Tyyliasetukset tyyli;
        private Tekstiasetukset tekstit;

        /// <summary>
        /// Käytössä olevan asetusluokan tunniste (App asettaa), esim. "Garvivel".
        /// </summary>
        public static string Konfiguraatiotunniste { get; set; }

        /// <summary>
        /// Palauttaa asetusluokan, jonka [Konfiguraatioversio] vastaa Konfiguraatiotunnistetta.
        /// Luokka haetaan ladatuista kokoonpanoista (se on brändin kokoonpanossa), ja sama
        /// olio palautetaan, kunnes tunniste vaihtuu.
        /// </summary>
        public static AsetuksetBase HaeAsetukset()
        {
            lock (lukko)
            {
                // Rebuilds when nothing is cached or the identifier differs. Switching from "A" to
                // "B" creates a new instance, and switching back to "A" creates yet another rather
                // than reusing the first.
                if (asetukset == null || asetustenTunniste != Konfiguraatiotunniste)
                {
                    // If LuoAsetukset throws, both assignments are skipped. The previous instance
                    // and identifier then stay cached, and the next call scans again.
                    asetukset = LuoAsetukset(Konfiguraatiotunniste);
                    asetustenTunniste = Konfiguraatiotunniste;
                }
                return asetukset;
            }
        }

        private static AsetuksetBase LuoAsetukset(string tunniste)
        {
            // Only assemblies already loaded into the current AppDomain are searched, so a brand
            // assembly that has not been loaded yet is not found. When several classes match, the
            // assembly order decides which one wins.
            foreach (Assembly kokoonpano in AppDomain.CurrentDomain.GetAssemblies())
            {
                IEnumerable<Type> tyypit;
                try
                {
                    // GetTypes throws ReflectionTypeLoadException when some types fail to load.
                    tyypit = kokoonpano.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // The exception still lists the types that loaded, with null in place of the
                    // failed ones. The nulls are dropped and the rest are searched.
                    tyypit = e.Types.Where(t => t != null);
                }

                // IsSubclassOf leaves out AsetuksetBase itself and accepts indirect subclasses.
                // Abstract intermediate classes are skipped.
                foreach (Type tyyppi in tyypit.Where(t => !t.IsAbstract && t.IsSubclassOf(typeof(AsetuksetBase))))
                {
                    // With inherit set to false, the attribute must sit on the concrete class
                    // itself. A class derived from a tagged brand class, but without its own tag,
                    // does not match.
                    var versio = tyyppi.GetCustomAttribute<Konfiguraatioversio>(false);
                    if (versio != null && versio.VersionEquals(tunniste))
                    {
                        // The first match in scan order is returned. Activator.CreateInstance
                        // needs a public parameterless constructor and throws without one.
                        return (AsetuksetBase)Activator.CreateInstance(tyyppi);
                    }
                }
            }

            // Reached when no loaded, non-abstract subclass carries an attribute that accepts the
            // identifier.
            throw new InvalidOperationException($"No settings class is tagged [Konfiguraatioversio(\"{tunniste}\")].");
        }

        /// <summary>
        /// Palauttaa annetun osoitteen, tai paikallisen palvelimen osoitteen, kun ympäristömuuttuja
        /// on asetettu: KILTA_WEBAPI_URL korvaa web API:n osoitteen kokonaan, KILTA_FEED_URL korvaa
        /// uutissyötteen osoitteesta skeeman ja palvelimen (polku ja kysely säilyvät).
        /// </summary>
        protected static string HaeOsoite(string osoite, bool uutissyote = false)
        {
            // For the web API, the osoite argument is returned only while KILTA_WEBAPI_URL is
            // unset or empty. Otherwise the variable's value is used exactly as given, with no
            // slash added. The base WebApiUrl passes null, so without the variable it is null.
            if (!uutissyote)
            {
                string webApiUrl = Environment.GetEnvironmentVariable("KILTA_WEBAPI_URL");
                return string.IsNullOrEmpty(webApiUrl) ? osoite : webApiUrl;
            }

            string feedUrl = Environment.GetEnvironmentVariable("KILTA_FEED_URL");
            // The address comes back unchanged when KILTA_FEED_URL is unset or empty, or when
            // osoite is null or relative, because Uri.TryCreate then fails.
            if (string.IsNullOrEmpty(feedUrl) || !Uri.TryCreate(osoite, UriKind.Absolute, out Uri uri))
            {
                return osoite;
            }
            // Example: a feed variable ending in "/" and an address whose path and query are
            // "/uutiset?sivu=2" give the variable without its trailing slash, then
            // "/uutiset?sivu=2".
            return feedUrl.TrimEnd('/') + "/" + uri.PathAndQuery.TrimStart('/');
        }

        #region Osat

        /// <summary>
        /// Each factory runs on the first read and its result is reused for this instance. If a
        /// factory returns null, the next read calls it again.
        /// </summary>
        public PageManager PageManager => pageManager ?? (pageManager = GetPageManager());

        public Tyyliasetukset Tyyli => tyyli ?? (tyyli = LuoTyyliasetukset());

        public Tekstiasetukset Tekstit => tekstit ?? (tekstit = LuoTekstiasetukset());

        /// <summary>
        /// Override points for a brand; each runs once per instance through the matching property
        /// above.
        /// </summary>
        protected virtual PageManager GetPageManager() => new PageManager();

        protected virtual Tyyliasetukset LuoTyyliasetukset() => new Tyyliasetukset();

        protected virtual Tekstiasetukset LuoTekstiasetukset() => new Tekstiasetukset();

        #endregion

        #region Yleiset asetukset

        /// <summary>
        /// Tuetut kielet tarjottavassa järjestyksessä; ensimmäinen on oletuskieli, joten
        /// taulukossa on oltava vähintään yksi kieli.
        /// </summary>
        public virtual Kieli[] TuetutKielet => new[] { Kieli.Suomi };

        /// <summary>
        /// A null default means the brand supplies no value unless it overrides the member. The
        /// same holds for the identifier, store and URL members below.
        /// </summary>
        public virtual string Sovellusnimi => null;

        /// <summary>
        /// Reads App.AppVersion on every access instead of storing it.
        /// </summary>
        public virtual string VersionNumber => App.AppVersion;

        public virtual string AppCenterIosId => null;

        public virtual string AppCenterAndroidId => null;

        /// <summary>
        /// Every brand that does not override this shares the same database file name.
        /// </summary>
        public virtual string DbName => "KiltaMobiili.db3";

        public virtual string GoogleAnalyticsTrackingID => null;

        /// <summary>
        /// Analytics is off by default, and GoogleAnalyticsTrackingID above is null.
        /// </summary>
        public virtual bool OnkoGoogleAnalyticsKaytossa => false;

        public virtual string GooglePlayUrl => null;

        public virtual string ITunesUrl => null;

        public virtual string AbstractedStoreUrl => null;

        /// <summary>
        /// Merkki, joka näytetään tyhjän kentän paikalla.
        /// </summary>
        public virtual string TyhjakenttaMerkki => "-";

        /// <summary>
        /// Istunnon pituus: sovellus palaa alkuun, kun se on ollut taustalla tätä kauemmin
        /// (ei OAuth-kirjautumisessa).
        /// </summary>
        public virtual TimeSpan SessionLength => TimeSpan.FromMinutes(15);

        /// <summary>
        /// Not virtual and without an initializer, so it starts false on every new instance.
        /// HaeAsetukset hands out one shared instance, so a value set anywhere is seen by all
        /// callers until the identifier changes.
        /// </summary>
        public bool DoCheckLogin { get; set; }

        /// <summary>
        /// By default the URL is returned unchanged.
        /// </summary>
        public virtual string HandleUrl(string url) => url;

        /// <summary>
        /// Wraps the synchronous HandleUrl. Overriding only HandleUrl changes both methods, while
        /// overriding only HandleUrlAsync leaves HandleUrl returning its input.
        /// </summary>
        public virtual Task<string> HandleUrlAsync(string url) => Task.FromResult(HandleUrl(url));

        #endregion

        #region Kuvat

        /// <summary>
        /// Kuvien kansio; päättyy erottimeen, koska kuvapolut muodostetaan liittämällä.
        /// </summary>
        public virtual string Kuvakansio => string.Empty;

        /// <summary>
        /// With the empty default Kuvakansio, an image name that a brand supplies is used without a
        /// folder prefix.
        /// </summary>
        public virtual string Taustakuva => null;

        public virtual string LoginKuva => null;

        public virtual string LoginLogo => null;

        public virtual string KuvaJasenkortti => null;

        public virtual string KuvaJasenkorttiTakapuoli => null;

        public virtual string Kayttajakuva => null;

        public virtual string YhdistysKuva => null;

        public virtual string TabKuvakeJasenetu => null;

        public virtual string TabKuvakeJasenmaksut => null;

        public virtual string TabKuvakeTapahtumat => null;

        public virtual string TabKuvakeUser => null;

        public virtual string TabKuvakeYhdistys => null;

        #endregion

        #region Navigointiin ja sisältöön vaikuttavat asetukset

        /// <summary>
        /// Feature flags in this region default to false, except OnkoAboutSivuKaytossa, so a brand
        /// turns features on one by one.
        /// </summary>
        public virtual bool AloitussivuKaytossa => false;

        public virtual bool OnkoAloitusetusivupaluuKaytossa => false;

        /// <summary>
        /// The About page is the one navigation feature on by default.
        /// </summary>
        public virtual bool OnkoAboutSivuKaytossa => true;

        public virtual bool JasenTiedotToimintoValikossa => false;

        public virtual bool NaytaKayttajanAsetuksetToimintovalikossa => false;

        public virtual bool EdutJaAlennuksetKaytossa => false;

        public virtual bool YhdistyskohtaisetEdutPaavalikossa => false;

        /// <summary>
        /// Default benefit source when a brand does not choose another.
        /// </summary>
        public virtual KaytossaOlevatEdut KaytossaOlevatEdut => KaytossaOlevatEdut.LiitonEdut;

        public virtual bool JasenpalveluntarjoajanEdutKaytossa => false;

        public virtual bool JasenetujenKategoriatListaNakymana => false;

        public virtual bool KielitukiKaytossaJaseneduissa => false;

        public virtual bool LadataanSovelluksenResurssitVerkosta => false;

        public virtual bool ServerNotificationsEnabled => false;

        public virtual bool HuomiotKaytossa => false;

        public virtual bool KyselyjenTilausKaytossa => false;

        public virtual bool KyselytKaytossa => false;

        public virtual bool AjastetutHautKaytossa => false;

        public virtual bool JaaSovellusKaytossa => false;

        public virtual bool SuositteleJasenyyttaKaytossa => false;

        public virtual bool LiitaUusiJasenKaytossa => false;

        public virtual string LiittymislomakeUrlSuosittelja => null;

        #endregion

        #region Uutiset ja tapahtumat

        /// <summary>
        /// Both feed URLs are null by default. A subclass can route its own value through the
        /// protected HaeOsoite with uutissyote true, so that KILTA_FEED_URL applies.
        /// </summary>
        public virtual string RSSFeedUrl => null;

        public virtual string UutisetRSSFeedUrl => null;

        public virtual bool YhdistystenUutisetKaytossa => false;

        public virtual bool AvaaUutisetOletuksenaUutisetJaTapahtumatSivulla => false;

        public virtual bool AvataanTapahtumatSuoraanVerkkosivulle => false;

        /// <summary>
        /// Event registration is off by default.
        /// </summary>
        public virtual TapahtumaIlmoTyyppi TapahtumaIlmoittautumisenTyyppi => TapahtumaIlmoTyyppi.EiKaytossa;

        public virtual bool IlmoittautuminenMuokattavissa => false;

        public virtual bool TapahtumanKuvausHtmlMuodossa => false;

        public virtual bool TapahtumanLisatiedotHtmlMuodossa => false;

        /// <summary>
        /// Adding events to the calendar is on by default, unlike the other flags here.
        /// </summary>
        public virtual bool MahdollistaTapahtumanLisaaminenKalenteriin => true;

        /// <summary>
        /// A method rather than a property, so an override can compute the URL on each call; the
        /// base returns null.
        /// </summary>
        public virtual string TapahtumaIlmoUrl() => null;

        /// <summary>
        /// The base passes the HTML through unchanged; a brand may override it to rewrite event
        /// HTML.
        /// </summary>
        public virtual string MuotoileTapahtumanHtmlSisalto(string html) => html;

        #endregion

        #region Tunnuksen tunnistamiseen liittyvät asetukset

        /// <summary>
        /// Web API:n osoite (päättyy "/"); ympäristömuuttuja KILTA_WEBAPI_URL korvaa sen.
        /// </summary>
        public virtual string WebApiUrl => HaeOsoite(null);

        /// <summary>
        /// Login-mode flags all default to false.
        /// </summary>
        public virtual bool IsAdvancedLogin => false;

        public virtual bool OAuthLoginInUse => false;

        public virtual bool ServerLogoffEnabled => false;

        public virtual bool VaaditaankoPuhelimenLukitus => false;

        public virtual string KirjautumisenInfoTeksti => null;

        public virtual string KirjautumisenInfoTeksti2 => null;

        public virtual string KirjautumisenLinkki => null;

        public virtual string KirjautumisenLinkinTeksti => null;

        public virtual string KirjautumisenLinkki2 => null;

        public virtual string KirjautumisenLinkinTeksti2 => null;

        /// <summary>
        /// Both login fields use the default keyboard unless a brand picks another Keyboard.
        /// </summary>
        public virtual Keyboard KayttajatunnuksenNappaimistotyyppi => Keyboard.Default;

        public virtual Keyboard SalasananNappaimistotyyppi => Keyboard.Default;

        #endregion

        #region Jäsenkortti, jäsentiedot ja jäsenmaksut

        public virtual bool ViivakoodiKaytossa => false;

        public virtual bool ViivakoodiKortinTakana => false;

        /// <summary>
        /// The card texts take the Taho whose card is shown and are null by default.
        /// </summary>
        public virtual string JasenkorttiKuvanTeksti(Taho t) => null;

        public virtual string JasenkorttiKuvanTekstiTaakse(Taho t) => null;

        public virtual bool JasentietojenMuokkausKaytossa => false;

        public virtual bool JasenenMatkapuhelinnumeronMuokkausKaytossa => false;

        public virtual bool Email2Kaytossa => false;

        /// <summary>
        /// The defaults are empty sequences rather than null, so they can be enumerated without
        /// null checks.
        /// </summary>
        public virtual IEnumerable<MuokattavaJasentieto> EiMuokattavatJasentiedot => Enumerable.Empty<MuokattavaJasentieto>();

        public virtual IEnumerable<Jasentieto> EiPakollinenJasentieto => Enumerable.Empty<Jasentieto>();

        public virtual bool ViestitKaytossa => false;

        public virtual bool PushviestitKaytossa => false;

        public virtual bool NaytetaanKayttajanLuottamustoimet => false;

        public virtual bool NaytetaanLuottamustoimihenkilot => false;

        public virtual bool NaytetaanKayttajanJasenmaksut => false;

        public virtual bool IsJasenmaksutAlkuJaLoppupvmVisible => false;

        public virtual bool NaytetaanJasenmaksuvapautusilmoitus => false;

        /// <summary>
        /// No payment provider by default.
        /// </summary>
        public virtual PaymentProvider Maksupalveluntarjoaja => PaymentProvider.none;

        #endregion

        #region Yhdistys- ja yhteystiedot

        /// <summary>
        /// All association and contact-detail flags default to false.
        /// </summary>
        public virtual bool YhdistystiedotvalilehtiKaytossa => false;

        public virtual bool YhdistystiedotKortteinaValilehtiKaytossa => false;

        public virtual bool JasenyhdistysOtsikkoOmatTiedotSivulla => false;

        public virtual bool YhdistysLogotRESTKaytossa => false;

        public virtual bool NaytaYhdistyksenHenkilotYhteystiedoissa => false;

        public virtual bool NaytaLuottamustoimihenkilotYhteystiedoissa => false;

        #endregion
    }
}
