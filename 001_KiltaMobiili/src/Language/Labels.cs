/*
 * Declares the program's UI text entries as read-only abstract string properties, so a caller
 * holding a Labels reference reads each text by property name and the override in the concrete
 * subclass behind that reference supplies the value. Every non-abstract subclass must override
 * every abstract property, or it will not compile. Adding a property here therefore forces each
 * concrete subclass to supply a value. Removing one makes any subclass that still declares an
 * override for it fail to compile. IconJasenmaksu is the one member with a body, so it is shared
 * by every subclass rather than supplied per subclass.
 */
namespace KiltaMobiili.Language {
	[LanguageResource("")]
	public abstract class Labels {
		/// <remarks />
		public abstract string Aika { get; }
		/// <remarks />
		public abstract string Alkupvm { get; }
		/// <remarks />
		public abstract string AlueellisetEdut { get; }
		/// <remarks />
		public abstract string Ammattiosasto { get; }
		/// <remarks />
		public abstract string Ammattiosastoni { get; }
		/// <remarks />
		public abstract string AmmattiosastoniLinkki { get; }
		/// <remarks />
		public abstract string AnnaPalautetta { get; }
		/// <remarks />
		public abstract string AnnaTilausKoodi { get; }
		/// <remarks />
		public abstract string Ansiomerkit { get; }
		/// <remarks />
		public abstract string Asetukset { get; }
		/// <remarks />
		public abstract string AvaaKauppa { get; }
		/// <remarks />
		public abstract string AvaaLasku { get; }
		/// <remarks />
		public abstract string MaksaLasku { get; }
		/// <remarks />
		public abstract string AvaaSelaimessa { get; }
		/// <remarks />
		public abstract string AvaaViesti { get; }
		/// <remarks />
		public abstract string BackButton { get; }
		/// <remarks />
		public abstract string Cancel { get; }
		/// <remarks />
		public abstract string EdunKayttaminenEpaonnistui { get; }
		/// <remarks />
		public abstract string JasenetuKaytettyLoppuun { get; }
		/// <remarks />
		public abstract string ArvontaanOsallistuminenEpaonnistui { get; }
		/// <remarks />
		public abstract string ArvontaanJoOsallistuttu { get; }
		/// <remarks />
		public abstract string EdutJaAlennukset { get; }
		/// <remarks />
		public abstract string EiAnsiomerkkitietojaNaytettavissa { get; }
		/// <remarks />
		public abstract string EiTietoja { get; }
		/// <remarks />
		public abstract string Email { get; }
		/// <remarks />
		public abstract string Email2 { get; }
		/// <remarks />
		public abstract string En { get; }
		/// <remarks />
		public abstract string Etunimi { get; }
		/// <remarks />
		public abstract string ForwardButton { get; }
		/// <remarks />
		public abstract string HaeMaksuvapautusta { get; }
		/// <remarks />
		public abstract string Henkilotunnus { get; }
		/// <remarks />
		public abstract string HetunLoppuosa { get; }
		/// <remarks />
		public abstract string Huomio { get; }
		/// <remarks />
		public abstract string Hyvaksy { get; }
		/// <remarks />
		public abstract string IlmoittauduTapahtumaan { get; }
		/// <remarks />
		public abstract string IlmoittautuminenPaattyy { get; }
		/// <remarks />
		public abstract string JaaSovellus { get; }
		/// <remarks />
		public abstract string Jarjestaja { get; }
		/// <remarks />
		public abstract string JasenetuKategoriat { get; }
		/// <remarks />
		public abstract string JasenetuKaytettyFeedbackTitle { get; }
		/// <remarks />
		public abstract string Jasenmaksu { get; }
		/// <remarks />
		public abstract string JasenmaksujaEiSaatavilla { get; }
		/// <remarks />
		public abstract string JasenmaksujaiOle { get; }
		/// <remarks />
		public abstract string JasenmaksunPvm { get; }
		/// <remarks />
		public abstract string JasenmaksunEraPvm { get; }
		/// <remarks />
		public abstract string JasenmaksunTila { get; }
		/// <remarks />
		public abstract string JasenmaksunTilaAvoin { get; }
		/// <remarks />
		public abstract string JasenmaksunTilaHyvaksymatta { get; }
		/// <remarks />
		public abstract string JasenmaksunTilaHyvaksytty { get; }
		/// <remarks />
		public abstract string Jasenmaksut { get; }
		/// <remarks />
		public abstract string JasenmaksutSelite { get; }
		/// <remarks />
		public abstract string JasenmaksutSelite2 { get; }
		/// <remarks />
		public abstract string Jasennumero { get; }
		/// <remarks />
		public abstract string Jasentiedot { get; }
		/// <remarks />
		public abstract string Jasenyhdistys { get; }
		/// <remarks />
		public abstract string JasenkorttiVuosi { get; }
		/// <remarks />
		public abstract string KalenteriaEiSaatavilla { get; }
		/// <remarks />
		public abstract string KalenteriinEiOikeuksia { get; }
		/// <remarks />
		public abstract string KalenterimerkintaLisatty { get; }
		/// <remarks />
		public abstract string Kasittelyssa { get; }
		/// <remarks />
		public abstract string KategorioitaEiOle { get; }
		/// <remarks />
		public abstract string KaytaEtu { get; }
		/// <remarks />
		public abstract string KaytettyEtu { get; }
		/// <remarks />
		public abstract string KayttajanAsetukset { get; }
		/// <remarks />
		public abstract string Kayttajatunnus { get; }
		/// <remarks />
		public abstract string Kayttoohje { get; }
		/// <remarks />
		public abstract string KiitosPalautteestasi { get; }
		/// <remarks />
		public abstract string Kirjaudu { get; }
		/// <remarks />
		public abstract string KirjauduSisaan { get; }
		/// <remarks />
		public abstract string KirjauduAikaisemmallaKoodilla { get; }
		/// <remarks />
		public abstract string KirjauduUlos { get; }
		/// <remarks />
		public abstract string KirjausPvm { get; }
		/// <remarks />
		public abstract string KirjautumisLomakkeenLinkinTeksti { get; }
		/// <remarks />
		public abstract string KirjautumisLomakkeenOhje { get; }
		/// <remarks />
		public abstract string Klo { get; }
		/// <remarks />
		public abstract string Koodi { get; }
		/// <remarks />
		public abstract string Kotiosoite { get; }
		/// <remarks />
		public abstract string Kuvaus { get; }
		/// <remarks />
		public abstract string Kyllä { get; }
		/// <remarks />
		public abstract string LahetaTiedot { get; }
		/// <remarks />
		public abstract string LiityJaseneksi { get; }
		/// <remarks />
		public abstract string Linkit { get; }
		/// <remarks />
		public abstract string LinkkejaEiOle { get; }
		/// <remarks />
		public abstract string LinkkejaEiSaatavilla { get; }
		/// <remarks />
		public abstract string LisaaKalenteriin { get; }
		/// <remarks />
		public abstract string Lisatiedot { get; }
		/// <remarks />
		public abstract string Lisatietoa { get; }
		/// <remarks />
		public abstract string LueLisaa { get; }
		/// <remarks />
		public abstract string Luottamustoimet { get; }
		/// <remarks />
		public abstract string Luottamustoimi { get; }
		/// <remarks />
		public abstract string LuottamustoimitietojaEiOle { get; }
		/// <remarks />
		public abstract string LuottamustoimitietojaEiSaatavilla { get; }
		/// <remarks />
		public abstract string MaaNimi { get; }
		/// <remarks />
		public abstract string Maksettu { get; }
		/// <remarks />
		public abstract string Maksuvapautus { get; }
		/// <remarks />
		public abstract string Materiaalit { get; }
		/// <remarks />
		public abstract string Matkapuhelin { get; }
		/// <remarks />
		public abstract string Muokkaa { get; }
		/// <remarks />
		public abstract string MuokkaaIlmoittautumistasi { get; }
		/// <remarks />
		public abstract string Myonnetty { get; }
		/// <remarks />
		public abstract string NaytaLaskutiedosto { get; }
		/// <remarks />
		public abstract string Nimi { get; }
		/// <remarks />
		public abstract string NotifikaatiotSallittu { get; }
		/// <remarks />
		public abstract string Ok { get; }
		/// <remarks />
		public abstract string OmatTietoni { get; }
		/// <remarks />
		public abstract string OmienTietojenMuokkaaminen { get; }
		/// <remarks />
		public abstract string Organisaatio { get; }
		/// <remarks />
		public abstract string Osoite { get; }
		/// <remarks />
		public abstract string Paikka { get; }
		/// <remarks />
		public abstract string Palautelomake { get; }
		/// <remarks />
		public abstract string PalautteenSaaja { get; }
		/// <remarks />
		public abstract string PalaaRekisterointiin { get; }
		/// <remarks />
		public abstract string Peruuta { get; }
		/// <remarks />
		public abstract string Postinumero { get; }
		/// <remarks />
		public abstract string Postiosoite { get; }
		/// <remarks />
		public abstract string Postitoimipaikka { get; }
		/// <remarks />
		public abstract string Puhelin { get; }
		/// <remarks />
		public abstract string PuhelinLyhenne { get; }
		/// <remarks />
		public abstract string Pvm { get; }
		/// <remarks />
		public abstract string RekisteroityminenInfo { get; }
		/// <remarks />
		public abstract string Rinnakkaisjasenmaksu { get; }
		/// <remarks />
		public abstract string Salasana { get; }
		/// <remarks />
		public abstract string SiirryPalveluun { get; }
		/// <remarks />
		public abstract string Sisaankirjautuminen { get; }
		/// <remarks />
		public abstract string Soita { get; }
		/// <remarks />
		public abstract string Sukunimi { get; }
		/// <remarks />
		public abstract string Sulje { get; }
		/// <remarks />
		public abstract string Syntymaaika { get; }
		/// <remarks />
		public abstract string Syntymavuosi { get; }
		/// <remarks />
		public abstract string SyotaEmailinaSaamasiKoodi { get; }
		/// <remarks />
		public abstract string SyotaKirjautumiskoodi { get; }
		/// <remarks />
		public abstract string SyotaTekstiviestinaSaamasiKoodi { get; }
		/// <remarks />
		public abstract string Syyt { get; }
		/// <remarks />
		public abstract string Tallenna { get; }
		/// <remarks />
		public abstract string Tapahtuma { get; }
		/// <remarks />
		public abstract string Tapahtumat { get; }
		/// <remarks />
		public abstract string TapahtumiaEiOle { get; }
		/// <remarks />
		public abstract string TapahtumiaEiSaatavilla { get; }
		/// <remarks />
		public abstract string TiedotLahetetty { get; }
		/// <remarks />
		public abstract string TietoaSovelluksesta { get; }
		/// <remarks />
		public abstract string Tilaa { get; }
		/// <remarks />
		public abstract string TilaaEmailiin { get; }
		/// <remarks />
		public abstract string TilaaKysely { get; }
		/// <remarks />
		public abstract string TilaaKyselyitä { get; }
		/// <remarks />
		public abstract string TilaaPuhelimeen { get; }
		/// <remarks />
		public abstract string Tilaatunnus { get; }
		/// <remarks />
		public abstract string Tilaatunnuskoodi { get; }
		/// <remarks />
		public abstract string TilatutTilausKoodit { get; }
		/// <remarks />
		public abstract string TilauksenKoodiaEiLöydy { get; }
		/// <remarks />
		public abstract string TilauksenPoistaminenEpäonnistui { get; }
		/// <remarks />
		public abstract string Tilaukset { get; }
		/// <remarks />
		public abstract string TilauksiaEiOle { get; }
		/// <remarks />
		public abstract string TilauksiaEiSaatavilla { get; }
		/// <remarks />
		public abstract string TilausEpäonnistui { get; }
		/// <remarks />
		public abstract string TilausJoTehty { get; }
		/// <remarks />
		public abstract string Tilausohje { get; }
		/// <remarks />
		public abstract string TilausVanhentunut { get; }
		/// <remarks />
		public abstract string ToimintoEpaonnistui { get; }
		/// <remarks />
		public abstract string TunnuskoodinToimitusohje { get; }
		/// <remarks />
		public abstract string TutustuEtuihin { get; }
		/// <remarks />
		public abstract string Uusi { get; }
		/// <remarks />
		public abstract string Uutiset { get; }
		/// <remarks />
		public abstract string UutisetJaTapahtumat { get; }
		/// <remarks />
		public abstract string Uutta { get; }
		/// <remarks />
		public abstract string Valinnat { get; }
		/// <remarks />
		public abstract string ValitseEtuAlue { get; }
		/// <remarks />
		public abstract string ValitseMaa { get; }
		/// <remarks />
		public abstract string ValitseKalenteri { get; }
		/// <remarks />
		public abstract string ValitsePalautteenSaaja { get; }
		/// <remarks />
		public abstract string ValtakunnallisetEdut { get; }
		/// <remarks />
		public abstract string VapautusTyyppi { get; }
		/// <remarks />
		public abstract string VerkkoyhteysVaaditaan { get; }
		/// <remarks />
		public abstract string Versionumero { get; }
		/// <remarks />
		public abstract string ViestiLahetettiinEmailiin { get; }
		/// <remarks />
		public abstract string ViestiLahetettiinNumeroon { get; }
		/// <remarks />
		public abstract string Viestit { get; }
		/// <remarks />
		public abstract string Virhe { get; }
		/// <remarks />
		public abstract string ListausSubtext { get; }
		/// <remarks />
		public abstract string EiTuloksiaLisaaSubtext { get; }
		/// <remarks />
		public abstract string OsallistuArvontaan { get; }
		/// <remarks />
		public abstract string OnneaArvontaan { get; }
		/// <remarks />
		public abstract string YhdistyskohtaisetEdut { get; }
		/// <remarks />
		public abstract string Yhdistystiedot { get; }
		/// <remarks />
		public abstract string YhdistystiedotLinkki { get; }
		/// <remarks />
		public abstract string Yhteystiedot { get; }
		/// <remarks />
		public abstract string YhteystietojaEiOle { get; }
		/// <remarks />
		public abstract string YhteystietojaEiSaatavilla { get; }
		/// <remarks />
		public abstract string YTunnus { get; }
		/// <remarks />
		public abstract string LiitaJasen { get; }
		/// <remarks />
		public abstract string SuositteleJasenyytta { get; }
		/// <remarks />
		public abstract string JaaSovellusOtsikko { get; }
		/// <remarks />
		public abstract string SuositteleJasenyyttaOtsikko { get; }
		/// <remarks />
		public abstract string PaytrailPageHeader { get; }
		/// <remarks />
		public abstract string CheckoutPageHeader { get; }
		/// <remarks />
		public abstract string NordeaConnectPageHeader { get; }
		/// <remarks />
		public abstract string VapautuksenSyytaEiOleValittu { get; }
		/// <remarks />
		public abstract string VirheVapautuksenPaivissa { get; }
		/// <remarks />
		public abstract string VirheVapautuksenAlkuJaLoppuPvmArvoissa { get; }
		/// <remarks />
		public abstract string TiedotTallennettu { get; }
		/// <remarks />
		public abstract string IconKopioi { get; }

		/// <remarks />
		public string IconJasenmaksu {
			// Unlike the abstract members above, this getter is neither abstract nor virtual, so
			// no subclass can override it. A call through a Labels reference always returns this
			// same literal, whichever subclass stands behind the reference. A subclass could hide
			// the property with new, but that version is used only when the caller's static type
			// is that subclass.
			get { return "\uF15C"; }
		}
	}
}
