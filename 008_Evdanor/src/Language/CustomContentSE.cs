/*
 * Supplies Swedish text for the CustomContent strings and marks the class with the language code
 * "sv". Every member is a read-only override that returns a constant string. The instance
 * therefore holds no state, and each read returns the same text.
 */
using KiltaMobiili.Language;

namespace Evdanor.Language
{
    /// <summary>
    /// The "sv" argument is the language code attached to this class, and it is the only place that
    /// ties these strings to Swedish.
    /// </summary>
    [LanguageResource("sv")]
    public class CustomContentSE : CustomContent
    {
        /// <summary>
        /// Login guidance text. The username label below tells the user that their username is
        /// their membership number.
        /// </summary>
        public override string LoginOhje => "Logga in på appen med samma referenser som du använder för Tehys webbplats.";
        public override string LoginJasennumero => "Användarnamn (Medlemsnummer)";
        public override string Ammattiosasto => "Fackavdelningsnummer";
        public override string RekisteriselosteTeksti => "Integritetspolicy";
        public override string AmmattiosastonEdut => "Fackavdelningens förmåner";
        public override string EiAmmattiosastonEtuja => "Din fackavdelning har ännu inte meddelat till applikationen vilka förmåner man har förhandlat om lokalt.";
        public override string LueLisaa => "Läs mer";
        public override string Jasenlaji => "Typ av medlem";
        public override string KirjautumisenInfoTeksti => "Är du inte medlem än?";
        public override string KirjautumisenInfoUrlTeksti => "Bli medlem";
        public override string KuvausOmatTiedot => "Kontrollera och uppdatera dina medlemsuppgifter och betala dina medlemsavgifter";
        public override string Luottamusmiehet => "Förtroendemännen";
        public override string SelaaAmmattiosastonEtuja => "Bläddra bland de förmåner som din fackavdelning erbjuder";
        public override string Tietopankki => "Databank";
        public override string TyoelamaopasAuttaaOngelmatilanteissa => "Arbetslivets handbok hjälper dig vid problem";
        public override string UnohtuikoSalasana => "Har du glömt ditt lösenord?";
        public override string UudenSalasananTilaus => "Beställ nytt lösenord";
        public override string Yhteystiedot => "Kontaktuppgifter";
        public override string OmaPuhelin => "Egen telefon";
        public override string Tyopuhelin => "Arbetstelefon";
        public override string TehtavaEmail => "E-post till arbetet";
        public override string YhteystietojenTallennusohje => "Klicka här om du vill ändra på dina övriga medlemsuppgifter";
        public override string SelaaLinkkeja => "Bläddra i Tehys länkar";
        /// <summary>
        /// The four Valinta strings are option labels: two recommend membership and two invite a
        /// new member, each in a regular and a student variant.
        /// </summary>
        public override string ValintaSuositteleJasenyytta => "Rekommendera medlemskap";
        public override string ValintaSuositteleOpiskelijajasenyytta => "Rekommendera studentmedlemskap";
        public override string ValintaLiitaJaseneksi => "Bjud in en ny medlem";
        public override string ValintaLiitaOpiskelijajaseneksi => "Bjud in en ny studentmedlem";
        /// <summary>
        /// Both recommendation messages end with a colon, so anything appended after them reads as
        /// their continuation. The student text matches the student options above.
        /// </summary>
        public override string SuositteleJasenyysOpiskelijaTeksti => "Hej, skulle du vara intresserad av Tehys studentmedlemskap? Gå med i Evdanor här:";
        public override string SuositteleJasenyysTeksti => "Hej, jag trodde att du kanske är intresserad av Tehys medlemskap. Gå med i Evdanor här:";
        public override string EtusivuOtsikkoJasenasiat => "Medlemstjänster";
        public override string EtusivuKuvausJasenasiat => "Fråga om medlemskap";
        public override string EtusivuOtsikkoTyosuhdeasiat => "Anställningsrådgivning";
        public override string EtusivuKuvausTyosuhdeasiat => "Ställ frågor om anställningsförhållandet";
        /// <summary>
        /// These overrides return empty strings, so these headings, titles and descriptions get no
        /// Swedish text of their own.
        /// </summary>
        public override string YhteydenottoJasenasiaSivuOtsikko => "";
        public override string YhteydenottoTyosuhdeasiaSivuOtsikko => "";
		public override string YhteydenottoJasenasiaOtsikko => "";
        public override string YhteydenottoTyosuhdeasiaOtsikko => "";
        public override string YhteydenottoJasenasiaSelostus => "";
        public override string YhteydenottoTyosuhdeasiaSelostus => "";
		public override string YhteydenottoUusiYhteydenotto => "NYTT ÄRENDE \uF08E";
        public override string YhteydenottoCardOtsikkoJasenasia => "";
        public override string YhteydenottoCardOtsikkoTyosuhdeasia => "";
        public override string YhteydenottoCardJatetty => "Ansökan har lämnats";
        /// <summary>
        /// The trailing colon and space let a value be joined straight after the label.
        /// </summary>
        public override string YhteydenottoCardVastattu => "Svarat: ";
        public override string YhteydenottoCardAvaa => "Öppnä";
        public override string YhteydenottoEmptyViewHeader => "";
        public override string YhteydenottoEmptyViewBody => "";
        public override string YhteydenottoKeskusteluVastaa => "SVARA \uF08E";
        /// <summary>
        /// Speaker prefixes for the conversation: one names the other party, and the next marks the
        /// user's own messages.
        /// </summary>
        public override string YhteydenottoKeskusteluEvdanor => "Evdanor:";
        public override string YhteydenottoKeskusteluSina => "Du:";
    }
}
