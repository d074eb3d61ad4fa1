/*
 * Supplies the texts for the "sv" language resource by overriding the Messages base class, one
 * read-only property per message key. Each property returns a string literal, and one of them
 * applies ToUpper. Texts that contain {0} are composite format strings, and the caller must supply
 * one argument for them. Any member of Messages that is not overridden here keeps the base class's
 * value.
 */
namespace KiltaMobiili.Language
{
    /// <summary>
    /// The attribute marks the class with the two-letter culture name for Swedish.
    /// </summary>
    [LanguageResource("sv")]
    public class MessagesSE : Messages
    {
        
/// <summary>
/// Each override is expression-bodied, so the expression is evaluated again on every read. For a
/// plain literal, every read returns the same string.
/// </summary>
public override string AnnatkoLuvanSeuraamiselle => "Godkänner du, att vi samlar in data från en applikation, som inte kan kopplas till en enskild användare?";
	
public override string EiJasenyyksia => "-- EI KÄÄNNETTY --";
	
public override string EiLehtitilauksia => "-- EI KÄÄNNETTY --";
	
/// <summary>
/// {0} must be filled in, for example with string.Format. The two \n sequences leave an empty line
/// before the question.
/// </summary>
public override string EiSovellustaMimelle => "Du hittar inte appen för {0} material i din maskin.\n\nVill du söka appen i appbutiken?";
	
public override string EmailinOikeellisuus => "-- EI KÄÄNNETTY --";
	
public override string EmailPakollinen => "E-postadress krävs";
	
public override string EmailTaiMatkapuhelinPakollinen => "-- EI KÄÄNNETTY --";
	
public override string EpaonnistunutKirjautuminen => "-- EI KÄÄNNETTY --";
	
public override string HenkilotunnusPakollinen => "-- EI KÄÄNNETTY --";
	
public override string Huomio => "Observera";
	
public override string HyodynnaJasenedutJaAlennukset => "Utnyttja medlemsförmåner och rabatter!";
	
public override string InfoNimenPaivitys => "-- EI KÄÄNNETTY --";
	
public override string JaaSovellusKuvaus => "Linka till applikationen";
	
public override string JaaSovellusTeksti => "Ladda ner appen härifrån:";
	
public override string JarjestelmaHairio => "-- EI KÄÄNNETTY --";
	
public override string JasenedunVarmistus => "-- EI KÄÄNNETTY --";
	
public override string JasenetuFeedback => "-- EI KÄÄNNETTY --";
	
public override string JasenetujaEiSaatavilla => "Inga förmåner finns";
	
public override string JasennumeroOikeellisuus => "-- EI KÄÄNNETTY --";
	
public override string JasennumeroPakollinen => "-- EI KÄÄNNETTY --";
	
public override string JasennumeroSekaKoodi => "Ge dit medlemsnummer och kod.";
	
public override string JasentietoniMaksuniJaYhteyshenkiloni => "***";
	
public override string JatkaaksesiKayttoa => "-- EI KÄÄNNETTY --";
	
public override string KalenteriLupaHylatty => "-- EI KÄÄNNETTY --";
	
public override string KalenteriLupaRationale => "-- EI KÄÄNNETTY --";
	
public override string KatseleJaPaivitaTietojasi => "Kontrollera och uppdatera dina medlemsuppgifter";
	
/// <summary>
/// Returns the same text as LueSaapuneitaViesteja.
/// </summary>
public override string KayLukemassaViestit => "Läs inkomna meddelanden";
	
public override string KirjautuminenEpaonnistui => "Inloggningen misslyckades.";
	
public override string KirjautuminenEpaonnistuiJasenyysPaattynyt => "Inloggningen misslyckades eftersom ditt medlemskap har avslutats.";
	
public override string KirjoitaPalautteesiTekstikenttaan => "-- EI KÄÄNNETTY --";
	
public override string KokeileMyohemmin => "Försök igen senare";
	
public override string PalaaMyohemmin => "Återvänd igen senare";
	
public override string LinkkejaEiSaatavilla => "Inga länkar finns";
	
public override string PaivitettiinYhteystieto => "Kontaktinformationen uppdaterades.";
	
public override string LisattiinYhteystieto => "Ny kontaktuppgift lades till.";
	
public override string LoydaPalvelunumerommeJaLinkit => "Hitta våra servicenummer och viktiga länkar";
	
public override string LueSaapuneitaViesteja => "Läs inkomna meddelanden";
	
public override string LueUusimmatUutiset => "Läs de senaste nyheterna";
	
/// <summary>
/// {0} takes the count, so string.Format with 3 gives "Olästa meddelanden 3 st.".
/// </summary>
public override string LukemattomiaViesteja => "Olästa meddelanden {0} st.";
	
public override string LukituskoodiVaaditaan => "-- EI KÄÄNNETTY --";
	
public override string MaksuvapautusSelite => "";
	
public override string MateriaalejaEiLoytynyt => "Materiaaleja ei löytynyt.";
	
public override string MateriaalitKuvaus => "Vi samlade allt material på ett ställe, där du kan få dem behändigt i ditt bruk";
	
public override string MatkapuhelinOikeellisuus => "-- EI KÄÄNNETTY --";
	
public override string MatkapuhelinPakollinen => "-- EI KÄÄNNETTY --";
	
public override string MeneSovelluskauppaan => "-- EI KÄÄNNETTY --";
	
public override string Ongelma => "-- EI KÄÄNNETTY --";
	
public override string PuhelinnumeroSekaKoodi => "Ge dit telfonnummer och kod.";
	
public override string PysyAjantasallaJaLiityTapahtumiin => "Håll dig uppdaterad och delta i evenemang";
	
public override string ReseptitsyotteidenHakuEpaonnistui => "Plocka recept misslyckades.";
	
public override string RekisteroityminenInfo => "-- EI KÄÄNNETTY --";
	
public override string SalasanaPakollinen => "Lösenord krävs";
	
public override string SuositteleJasenyyttaKuvaus => "Rekommendera medlemskap till dina arbetskamrater";
	
public override string LiitaJasenKuvaus => "Gå med i din kollega som medlem genom att fylla i ansökningsformuläret för deras räkning";
	
/// <summary>
/// The trailing space is part of the value, so any text joined directly after it is separated from
/// the colon.
/// </summary>
public override string SuositteleJasenyysTeksti => "Gå med i denna länk: ";
	
public override string TapahtuiTuntematonVirhe => "-- EI KÄÄNNETTY --";
	
public override string TarkastaSyottoarvot => "-- EI KÄÄNNETTY --";
	
public override string TarkasteleYhdistyskohtaisiaEtuja => "Bläddra bland de förmåner som din förening erbjuder";
	
public override string TarkistaTiedot => "Kontrollera uppgifterna.";
	
public override string TiedotLatautuvat => "Laddar information...";
	
public override string TiedotTallennettu => "Uppgifterna har sparats.";
	
public override string TietojaEiSaatavilla => "-- EI KÄÄNNETTY --";
	
public override string TietojenTallennusEpaonnistui => "Uppgifterna kunde inte sparas.";
	
public override string TietojenTallentaminenEiOnnistuEiVerkkoyhteytta => "Uppgifterna kunde inte uppdateras eftersom nätanslutning saknas.";
	
public override string TilaaKuvaus => "-- EI KÄÄNNETTY --";
	
public override string ToimintoSuoritettu => "Funktionen har utförts";
	
public override string UusiVersioSaatavilla => "-- EI KÄÄNNETTY --";
	
public override string UusiVersioSisalto => "-- EI KÄÄNNETTY --";
	
public override string UutissyotteidenHakuEpaonnistui => "Sökningen av nyhetsflöde misslyckades.";
	
public override string UutissyotteitaEiVoidaNayttaa => "Nyhetsflödet kan inte visas eftersom nätuppkoppling saknas.";
	
public override string ViestejaEiSaatavilla => "Inga meddelanden finns.";
	
public override string YhteystiedotLupaAnnettu => "-- EI KÄÄNNETTY --";
	
public override string YhteystiedotLupaHylatty => "-- EI KÄÄNNETTY --";
	
public override string YhteystiedotLupaRationale => "-- EI KÄÄNNETTY --";
	
public override string MultiJasenedunVarmistus => "-- EI KÄÄNNETTY --";
	
/// <summary>
/// ToUpper runs on every read and uses the current culture's casing rules, so the value is the
/// whole word in capitals, with Ä kept as a capital letter.
/// </summary>
public override string SiirryJasenmaksulaskuriin => "Medlemsavgiftsräknaren".ToUpper();
	
public override string Jasenmaksulaskuri => "Medlemsavgifts- och referensnummerräknare";
	
public override string JasenmaksuHinnastonTietojaEiSaatavilla => "Information om prislistan för medlemsavgifter finns inte";
	
/// <summary>
/// The euro sign is stored in the literal itself, so the source file's encoding has to preserve it.
/// </summary>
public override string Palkkatieto => "Ange bruttolön (€)";
	
public override string AikavaliAlkaa => "Period (börjar)";
	
public override string AikavaliLoppuu => "Period (slutar)";
	
public override string Laske => "Beräkna medlemsavgift";
	
public override string Alkupvm => "Startdatum";
	
public override string Loppupvm => "Slutdatum";
	
public override string VirheAnnaPalkkatieto => "Ange bruttolön";
	
public override string VirheAikavaliSamanaVuonna => "Perioden för medlemsavgiften ska infalla samma år";
	
/// <summary>
/// {0} takes the year of the price list that was not found.
/// </summary>
public override string VirheEiHinnastoa => "En giltig prislista/giltiga betalningsuppgifter för år {0} finns inte";
	
public override string Jasenmaksusi => "Dina medlemsavgifter";
	
public override string LaskeJaMaksaJasenmaksut => "Beräkna och betala din medlemsavgift";
	
public override string Maksuviite => "Betalningsreferens";
	
public override string Virtuaaliviivakoodi => "Virtuellstreckkod";
	
public override string Tilinumero => "Kontonummer";
	
public override string Jasenmaksuvapautukset => "";
	
public override string JasenyydenPalvelutyypit => "";
	
public override string SiirryJasenmaksuvapaukseen => "Få ett nytt undantagsmeddelande";
	
public override string Hyvaksy => "Godkänn";
	
public override string VirheVapautuksenPaivissa => "";
	
public override string VirheAlkuJaLoppuPvmArvoissa => "Kontrollera start- och slutdatumvärden";
	
public override string PalvelupyyntoLahetetty => "";
	
public override string TaytaTarkempiKuvaus => "";
	
public override string ValitseAsiatyyppi => "";
	
public override string ValitseSopimusala => "";
	
public override string VapautuksenSyytaEiOleValittu => "";
	
public override string JasenmaksunSuuruus => "Med hjälp av medlemsavgiftsräknaren kan du beräkna beloppet av medlemsavgiften på basis av ditt medlemskap.";
	
/// <summary>
/// {0} takes the percentage. How a decimal value is written depends on the format provider the
/// caller uses.
/// </summary>
public override string PalkansaajanJasenmaksu => "Som löntagare är din medlemsavgift {0} procent av din bruttolön, dvs. av din inkomst före skatt";
	
/// <summary>
/// Begins with a comma and a space, so on its own it is a sentence fragment. {0} takes the monthly
/// minimum in euros.
/// </summary>
public override string PalkansaajanJasenmaksunAlaraja => ", men minst {0} € i månaden";
	
/// <summary>
/// Also begins with a comma and a space. {0} takes the yearly maximum in euros.
/// </summary>
public override string PalkansaajanJasenmaksunYlaraja => ", men högst {0} € i året";
	
public override string JasenmaksuSisaltaa => "Tehys medlemsavgift inkluderar även medlemsavgiften för hälsovårdens arbetslöshetskassa.";
	
/// <summary>
/// {0} takes the monthly amount in euros.
/// </summary>
public override string YrittajaJasenmaksunSuuruus => "Din medlemsavgift är {0} euro i månaden, om du är företagarmedlem.";
	
public override string MaksaJasenmaksu => "Betala medlemsavgiften i nätbanken";
	
public override string JasenmaksusiSuuruus => "Beloppet av din medlemsavgift:";
	
public override string Maksutiedot => "Betalningsuppgifter för annat betalningssätt";
	
public override string KopioituLeikepoydalle => "Kopierad till klippbordet";
	
public override string JasenmaksuFeedbackSuccessTitle => "Betalningen utfördes";
	
public override string JasenmaksuFeedbackSuccessMessage => "Då betalningen har hanterats syns den bland betalda medlemsavgifter.";
	
public override string JasenmaksuFeedbackCancelTitle => "Betalning avstängd";
	
public override string JasenmaksuFeedbackCancelMessage => "Betalningen kunde inte utföras";
	
public override string EiVerkkoyhteytta => "Nätverksanslutning inte tillgänglig. Se till att din enhet är ansluten till internet";
	
public override string ERROR_General => "Något gick fel, försök igen senare.";
	
/// <summary>
/// These three keys are named after the HTTP status codes 401, 403 and 406. Nothing in this class
/// maps a response to them.
/// </summary>
public override string HTTP_401 => "Intygsinformation är inte giltiga.";
	
public override string HTTP_403 => "Medlemskapet är inte giltigt.";
	
public override string HTTP_406 => "Intyg är låsta.";
	}
}
