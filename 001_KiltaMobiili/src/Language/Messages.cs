/*
 * Supplies the Finnish default for every message text as a virtual read-only string property. A
 * language subclass overrides only the texts it translates and inherits the rest.
 * LanguageManager.GetLanguageResource creates the class picked for the selected language.
 * LoadResources copies each public string property into its key table as "Messages.<property
 * name>", so the property name is the lookup key and renaming one changes its key. Texts
 * containing {0} or {1} carry placeholders, and their braces appear as such unless the text is
 * formatted.
 */
namespace KiltaMobiili.Language
{
    /// <summary>
    /// Messages in the default language, Finnish. Tagged with the empty code, so LanguageManager
    /// picks this class for every language without a Messages subclass of its own; a subclass
    /// (such as MessagesSE) overrides the texts of its language.
    /// </summary>
    [LanguageResource("")]
    public class Messages
    {
        /// <summary>
        /// Each getter returns its literal on every access. A subclass override replaces it for
        /// that language only, because the virtual call resolves to the class LanguageManager
        /// created.
        /// </summary>
        public virtual string AnnatkoLuvanSeuraamiselle => "Sallitko, että keräämme sovelluksen käytöstä tietoja, joita ei voi yhdistää yksittäiseen käyttäjään?";

        /// <summary>
        /// States that the user has no valid memberships. EiLehtitilauksia is the matching text for
        /// having no magazine subscriptions. Neither has placeholders.
        /// </summary>
        public virtual string EiJasenyyksia => "Sinulla ei ole voimassa olevia jäsenyyksiä.";

        public virtual string EiLehtitilauksia => "Sinulla ei ole lehtitilauksia.";

        /// <summary>
        /// {0} takes the kind of material, and "\n\n" puts an empty line before the question.
        /// </summary>
        public virtual string EiSovellustaMimelle => "Laitteestasi ei löydy sovellusta {0}-materiaalin avaamiseen.\n\nHaluatko etsiä sovellusta sovelluskaupasta?";

        /// <summary>
        /// Each "Oikeellisuus" text reports a value in the wrong form, and each "Pakollinen" text
        /// reports a missing value. These are fixed sentences, unlike ValidatorBuilder's messages,
        /// which put the field name in {0}.
        /// </summary>
        public virtual string EmailinOikeellisuus => "Sähköpostiosoite ei ole oikeassa muodossa.";

        public virtual string EmailPakollinen => "Sähköpostiosoite on pakollinen tieto.";

        /// <summary>
        /// Used where either of two contact details is enough, so it names both.
        /// </summary>
        public virtual string EmailTaiMatkapuhelinPakollinen => "Anna sähköpostiosoite tai matkapuhelinnumero.";

        /// <summary>
        /// This login failure names the credentials. KirjautuminenEpaonnistui is the bare failure,
        /// and KirjautuminenEpaonnistuiJasenyysPaattynyt gives an ended membership as the cause.
        /// </summary>
        public virtual string EpaonnistunutKirjautuminen => "Kirjautuminen epäonnistui. Tarkista käyttäjätunnus ja salasana.";

        public virtual string HenkilotunnusPakollinen => "Henkilötunnus on pakollinen tieto.";

        /// <summary>
        /// A one-word heading. ValidationManager takes its alert title from Labels.Huomio instead,
        /// which is a different class.
        /// </summary>
        public virtual string Huomio => "Huomio";

        public virtual string HyodynnaJasenedutJaAlennukset => "Hyödynnä jäsenedut ja alennukset!";

        public virtual string InfoNimenPaivitys => "Jos nimesi on muuttunut, ilmoita uusi nimi jäsenpalveluun.";

        public virtual string JaaSovellusKuvaus => "Jaa linkki sovellukseen";

        public virtual string JaaSovellusTeksti => "Lataa sovellus täältä:";

        /// <summary>
        /// A system-fault text; TapahtuiTuntematonVirhe and ERROR_General below cover unknown and
        /// general errors.
        /// </summary>
        public virtual string JarjestelmaHairio => "Järjestelmässä on häiriö. Yritä myöhemmin uudelleen.";

        /// <summary>
        /// {0} takes the name of the benefit's provider.
        /// </summary>
        public virtual string JasenedunVarmistus => "Olet käyttämässä palveluntarjoajan {0} jäsenetua. Etua voi käyttää vain kerran. Haluatko jatkaa?";

        /// <summary>
        /// Confirms a used benefit; it pairs with the confirmation questions JasenedunVarmistus and
        /// MultiJasenedunVarmistus.
        /// </summary>
        public virtual string JasenetuFeedback => "Jäsenetu on nyt käytetty.";

        public virtual string JasenetujaEiSaatavilla => "Jäsenetuja ei ole saatavilla";

        public virtual string JasennumeroOikeellisuus => "Jäsennumero ei ole oikeassa muodossa.";

        public virtual string JasennumeroPakollinen => "Jäsennumero on pakollinen tieto.";

        /// <summary>
        /// JasennumeroSekaKoodi and PuhelinnumeroSekaKoodi ask for an identifier together with a
        /// code.
        /// </summary>
        public virtual string JasennumeroSekaKoodi => "Anna jäsennumerosi ja koodi.";

        public virtual string JasentietoniMaksuniJaYhteyshenkiloni => "Jäsentietoni, maksuni ja yhteyshenkilöni";

        /// <summary>
        /// Asks for an update before use continues; UusiVersioSaatavilla and UusiVersioSisalto
        /// announce an optional one.
        /// </summary>
        public virtual string JatkaaksesiKayttoa => "Päivitä sovellus uusimpaan versioon jatkaaksesi sen käyttöä.";

        /// <summary>
        /// The calendar pair: KalenteriLupaRationale explains the permission, and this text reports
        /// that it was refused.
        /// </summary>
        public virtual string KalenteriLupaHylatty => "Tapahtumaa ei voitu lisätä kalenteriin, koska kalenterin käyttöoikeutta ei annettu.";

        public virtual string KalenteriLupaRationale => "Sovellus tarvitsee kalenterin käyttöoikeuden, jotta se voi lisätä tapahtuman kalenteriisi.";

        public virtual string KatseleJaPaivitaTietojasi => "Katsele ja päivitä jäsentietojasi";

        public virtual string KayLukemassaViestit => "Käy lukemassa saapuneet viestit";

        public virtual string KirjautuminenEpaonnistui => "Kirjautuminen epäonnistui.";

        public virtual string KirjautuminenEpaonnistuiJasenyysPaattynyt => "Kirjautuminen epäonnistui, koska jäsenyytesi on päättynyt.";

        public virtual string KirjoitaPalautteesiTekstikenttaan => "Kirjoita palautteesi tekstikenttään.";

        /// <summary>
        /// Short retry phrases without a full stop, unlike most texts here.
        /// </summary>
        public virtual string KokeileMyohemmin => "Yritä myöhemmin uudelleen";

        public virtual string PalaaMyohemmin => "Palaa myöhemmin uudelleen";

        public virtual string LinkkejaEiSaatavilla => "Linkkejä ei ole saatavilla";

        public virtual string PaivitettiinYhteystieto => "Yhteystieto päivitettiin.";

        public virtual string LisattiinYhteystieto => "Uusi yhteystieto lisättiin.";

        public virtual string LoydaPalvelunumerommeJaLinkit => "Löydä palvelunumeromme ja tärkeät linkit";

        public virtual string LueSaapuneitaViesteja => "Lue saapuneita viestejä";

        public virtual string LueUusimmatUutiset => "Lue uusimmat uutiset";

        /// <summary>
        /// {0} takes the message count.
        /// </summary>
        public virtual string LukemattomiaViesteja => "Lukemattomia viestejä {0} kpl.";

        public virtual string LukituskoodiVaaditaan => "Sovelluksen käyttö edellyttää, että puhelimeen on asetettu näytön lukitus.";

        public virtual string MaksuvapautusSelite => "Voit hakea vapautusta jäsenmaksusta esimerkiksi työttömyyden, sairauden tai perhevapaan ajalta.";

        /// <summary>
        /// Empty-result texts for materials. Several "EiSaatavilla" texts below do the same for
        /// other content.
        /// </summary>
        public virtual string MateriaalejaEiLoytynyt => "Materiaaleja ei löytynyt.";

        public virtual string MateriaalitKuvaus => "Keräsimme kaikki materiaalit yhteen paikkaan, josta saat ne kätevästi käyttöösi";

        public virtual string MatkapuhelinOikeellisuus => "Matkapuhelinnumero ei ole oikeassa muodossa.";

        public virtual string MatkapuhelinPakollinen => "Matkapuhelinnumero on pakollinen tieto.";

        public virtual string MeneSovelluskauppaan => "Siirry sovelluskauppaan";

        public virtual string Ongelma => "Ongelma";

        public virtual string PuhelinnumeroSekaKoodi => "Anna puhelinnumerosi ja koodi.";

        public virtual string PysyAjantasallaJaLiityTapahtumiin => "Pysy ajan tasalla ja osallistu tapahtumiin";

        /// <summary>
        /// The feed failure texts: a failed fetch, and UutissyotteitaEiVoidaNayttaa for when there
        /// is no network.
        /// </summary>
        public virtual string ReseptitsyotteidenHakuEpaonnistui => "Reseptisyötteiden haku epäonnistui.";

        public virtual string RekisteroityminenInfo => "Rekisteröitymisen jälkeen saat syöttämääsi puhelinnumeroon tekstiviestin, jolla pääset kirjautumaan sovellukseen.";

        public virtual string SalasanaPakollinen => "Salasana on pakollinen tieto.";

        public virtual string SuositteleJasenyyttaKuvaus => "Suosittele jäsenyyttä työkavereillesi";

        public virtual string LiitaJasenKuvaus => "Liitä työkaverisi jäseneksi täyttämällä liittymislomake hänen puolestaan";

        /// <summary>
        /// The trailing space separates the text from the link appended after it.
        /// </summary>
        public virtual string SuositteleJasenyysTeksti => "Liity jäseneksi tästä linkistä: ";

        public virtual string TapahtuiTuntematonVirhe => "Tapahtui tuntematon virhe.";

        public virtual string TarkastaSyottoarvot => "Tarkasta syöttämäsi tiedot.";

        public virtual string TarkasteleYhdistyskohtaisiaEtuja => "Tarkastele yhdistyksesi tarjoamia etuja";

        public virtual string TarkistaTiedot => "Tarkista tiedot.";

        public virtual string TiedotLatautuvat => "Tietoja ladataan...";

        public virtual string TiedotTallennettu => "Tiedot on tallennettu.";

        public virtual string TietojaEiSaatavilla => "Tietoja ei ole saatavilla.";

        public virtual string TietojenTallennusEpaonnistui => "Tietojen tallennus epäonnistui.";

        /// <summary>
        /// Network texts: this one for a failed save, EiVerkkoyhteytta below for no connection in
        /// general.
        /// </summary>
        public virtual string TietojenTallentaminenEiOnnistuEiVerkkoyhteytta => "Tietoja ei voitu tallentaa, koska verkkoyhteyttä ei ole.";

        public virtual string TilaaKuvaus => "Tilaa kyselyitä ja viestejä tilauskoodilla";

        public virtual string ToimintoSuoritettu => "Toiminto on suoritettu";

        public virtual string UusiVersioSaatavilla => "Uusi versio saatavilla";

        public virtual string UusiVersioSisalto => "Sovelluksesta on saatavilla uusi versio. Voit päivittää sen sovelluskaupasta.";

        public virtual string UutissyotteidenHakuEpaonnistui => "Uutissyötteiden haku epäonnistui.";

        public virtual string UutissyotteitaEiVoidaNayttaa => "Uutissyötteitä ei voida näyttää, koska verkkoyhteyttä ei ole.";

        public virtual string ViestejaEiSaatavilla => "Viestejä ei ole saatavilla.";

        /// <summary>
        /// The contacts permission trio: granted, refused, and the rationale for asking.
        /// </summary>
        public virtual string YhteystiedotLupaAnnettu => "Yhteystietojen käyttöoikeus on annettu.";

        public virtual string YhteystiedotLupaHylatty => "Yhteystietoa ei voitu tallentaa, koska yhteystietojen käyttöoikeutta ei annettu.";

        public virtual string YhteystiedotLupaRationale => "Sovellus tarvitsee yhteystietojen käyttöoikeuden, jotta se voi tallentaa yhteystiedon puhelimeesi.";

        /// <summary>
        /// {0} takes the name of the benefit's provider, {1} the uses left after this one.
        /// </summary>
        public virtual string MultiJasenedunVarmistus => "Olet käyttämässä palveluntarjoajan {0} jäsenetua. Tämän jälkeen voit käyttää etua vielä {1} kertaa. Haluatko jatkaa?";

        /// <summary>
        /// ToUpper runs on every access, using the current culture. LoadResources stores the result
        /// once, so the key table keeps the uppercase text it read then.
        /// </summary>
        public virtual string SiirryJasenmaksulaskuriin => "Jäsenmaksulaskuriin".ToUpper();

        /// <summary>
        /// Labels for the membership fee calculator; the "Virhe" texts below are its error
        /// messages.
        /// </summary>
        public virtual string Jasenmaksulaskuri => "Jäsenmaksu- ja viitenumerolaskuri";

        public virtual string JasenmaksuHinnastonTietojaEiSaatavilla => "Jäsenmaksuhinnaston tietoja ei ole saatavilla";

        public virtual string Palkkatieto => "Bruttopalkka (€)";

        public virtual string AikavaliAlkaa => "Ajanjakso (alkaa)";

        public virtual string AikavaliLoppuu => "Ajanjakso (päättyy)";

        public virtual string Laske => "Laske jäsenmaksu";

        public virtual string Alkupvm => "Alkupäivämäärä";

        public virtual string Loppupvm => "Loppupäivämäärä";

        /// <summary>
        /// Errors of the fee calculator: missing salary, a period spanning two years, and a missing
        /// price list.
        /// </summary>
        public virtual string VirheAnnaPalkkatieto => "Anna bruttopalkka";

        public virtual string VirheAikavaliSamanaVuonna => "Jäsenmaksun ajanjakson on oltava saman vuoden sisällä";

        /// <summary>
        /// {0} takes the year whose price list is missing.
        /// </summary>
        public virtual string VirheEiHinnastoa => "Vuodelle {0} ei ole voimassa olevaa hinnastoa tai maksutietoja";

        public virtual string Jasenmaksusi => "Jäsenmaksusi";

        public virtual string LaskeJaMaksaJasenmaksut => "Laske ja maksa jäsenmaksusi";

        /// <summary>
        /// Labels for payment details: reference number, virtual barcode and account number.
        /// </summary>
        public virtual string Maksuviite => "Viitenumero";

        public virtual string Virtuaaliviivakoodi => "Virtuaaliviivakoodi";

        public virtual string Tilinumero => "Tilinumero";

        public virtual string Jasenmaksuvapautukset => "Jäsenmaksuvapautukset";

        public virtual string JasenyydenPalvelutyypit => "Jäsenyyden palvelutyypit";

        public virtual string SiirryJasenmaksuvapaukseen => "Tee uusi jäsenmaksuvapautusilmoitus";

        public virtual string Hyvaksy => "Hyväksy";

        /// <summary>
        /// Date errors for a fee exemption period.
        /// </summary>
        public virtual string VirheVapautuksenPaivissa => "Vapautuksen päivämäärissä on virhe.";

        public virtual string VirheAlkuJaLoppuPvmArvoissa => "Tarkista alku- ja loppupäivämäärä";

        /// <summary>
        /// Texts for a service request: the sent confirmation and the required-field prompts.
        /// </summary>
        public virtual string PalvelupyyntoLahetetty => "Palvelupyyntö on lähetetty.";

        public virtual string TaytaTarkempiKuvaus => "Kirjoita asiasta tarkempi kuvaus.";

        public virtual string ValitseAsiatyyppi => "Valitse asiatyyppi.";

        public virtual string ValitseSopimusala => "Valitse sopimusala.";

        public virtual string VapautuksenSyytaEiOleValittu => "Vapautuksen syytä ei ole valittu.";

        public virtual string JasenmaksunSuuruus => "Jäsenmaksulaskurin avulla voit laskea jäsenmaksusi suuruuden jäsenyytesi perusteella.";

        /// <summary>
        /// {0} takes the percentage. A lower or upper limit may be appended, so there is no full stop.
        /// </summary>
        public virtual string PalkansaajanJasenmaksu => "Palkansaajana jäsenmaksusi on {0} prosenttia bruttopalkastasi eli tuloistasi ennen veroja";

        /// <summary>
        /// Starts with ", " because it is appended to PalkansaajanJasenmaksu; {0} is a monthly amount.
        /// </summary>
        public virtual string PalkansaajanJasenmaksunAlaraja => ", kuitenkin vähintään {0} € kuukaudessa";

        /// <summary>
        /// Appended the same way as the lower limit; {0} is a yearly amount.
        /// </summary>
        public virtual string PalkansaajanJasenmaksunYlaraja => ", kuitenkin enintään {0} € vuodessa";

        /// <summary>
        /// A full sentence placed after the fee description.
        /// </summary>
        public virtual string JasenmaksuSisaltaa => "Jäsenmaksu sisältää myös työttömyyskassan jäsenmaksun.";

        /// <summary>
        /// {0} takes the monthly amount in euros.
        /// </summary>
        public virtual string YrittajaJasenmaksunSuuruus => "Jäsenmaksusi on {0} euroa kuukaudessa, jos olet yrittäjäjäsen.";

        /// <summary>
        /// Texts for paying the fee online, and a heading for details used with another payment
        /// method.
        /// </summary>
        public virtual string MaksaJasenmaksu => "Maksa jäsenmaksu verkkopankissa";

        public virtual string JasenmaksusiSuuruus => "Jäsenmaksusi suuruus:";

        public virtual string Maksutiedot => "Maksutiedot muuta maksutapaa varten";

        /// <summary>
        /// A confirmation that text was copied to the clipboard.
        /// </summary>
        public virtual string KopioituLeikepoydalle => "Kopioitu leikepöydälle";

        /// <summary>
        /// Title and message pairs for a successful and a cancelled payment.
        /// </summary>
        public virtual string JasenmaksuFeedbackSuccessTitle => "Maksu onnistui";

        public virtual string JasenmaksuFeedbackSuccessMessage => "Kun maksu on käsitelty, se näkyy maksettujen jäsenmaksujen joukossa.";

        public virtual string JasenmaksuFeedbackCancelTitle => "Maksu keskeytetty";

        public virtual string JasenmaksuFeedbackCancelMessage => "Maksua ei voitu suorittaa";

        public virtual string EiVerkkoyhteytta => "Verkkoyhteys ei ole käytettävissä. Varmista, että laitteesi on yhteydessä internetiin.";

        /// <summary>
        /// Fallback text for errors that have no more specific message.
        /// </summary>
        public virtual string ERROR_General => "Jokin meni vikaan, yritä myöhemmin uudelleen.";

        /// <summary>
        /// Named after the HTTP status codes 401, 403 and 406; each maps its code to a login-state
        /// message.
        /// </summary>
        public virtual string HTTP_401 => "Tunnistetiedot eivät ole voimassa.";

        public virtual string HTTP_403 => "Jäsenyys ei ole voimassa.";

        public virtual string HTTP_406 => "Tunnukset on lukittu.";
    }
}
