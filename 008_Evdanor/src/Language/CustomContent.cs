/*
 * Holds the app's user-facing text for each language. An abstract base declares every translatable
 * string as an abstract property, and each language subclass, marked with a language code through
 * LanguageResource, overrides each one with a fixed literal. Code that holds a CustomContent
 * reference reads text without knowing which language class it has. The non-abstract members on
 * the base are shared by every language: glyph strings, links that are formatted before use, and a
 * share title. The types keep no state, so every getter returns the same constant on each call and
 * order of access never matters.
 */
using KiltaMobiili.Language;

namespace Evdanor.Language
{
    /// <summary>
    /// Being abstract, this base can't be instantiated, so text always comes from a language
    /// subclass. Adding an abstract property here makes every subclass fail to compile until it
    /// overrides it, which keeps the languages complete.
    /// </summary>
    [LanguageResource("")]
    public abstract class CustomContent
    {
        /// <summary>
        /// Each abstract property must be overridden in both CustomContentEN and CustomContentFI.
        /// Overrides bind by name, not position, so the two subclasses may list them in different
        /// orders.
        /// </summary>
        public abstract string LoginOhje { get; }
        public abstract string LoginJasennumero { get; }
        public abstract string Ammattiosasto { get; }
        public abstract string RekisteriselosteTeksti { get; }
        public abstract string AmmattiosastonEdut { get; }
        public abstract string LueLisaa { get; }
        public abstract string EiAmmattiosastonEtuja { get; }
        public abstract string SelaaAmmattiosastonEtuja { get; }
        public abstract string Tietopankki { get; }
        public abstract string TyoelamaopasAuttaaOngelmatilanteissa { get; }
        public abstract string Jasenlaji { get; }
        public abstract string Yhteystiedot { get; }
        public abstract string Luottamusmiehet { get; }
        public abstract string KirjautumisenInfoTeksti { get; }
        public abstract string KirjautumisenInfoUrlTeksti { get; }
        public abstract string KuvausOmatTiedot { get; }
        public abstract string UnohtuikoSalasana { get; }
        public abstract string UudenSalasananTilaus { get; }
        public abstract string OmaPuhelin { get; }
        public abstract string Tyopuhelin { get; }
        public abstract string TehtavaEmail { get; }
        public abstract string YhteystietojenTallennusohje { get; }
        public abstract string SelaaLinkkeja { get; }
        public abstract string ValintaSuositteleJasenyytta { get; }
        public abstract string ValintaSuositteleOpiskelijajasenyytta { get; }
        public abstract string ValintaLiitaJaseneksi { get; }
        public abstract string ValintaLiitaOpiskelijajaseneksi { get; }
        public abstract string SuositteleJasenyysOpiskelijaTeksti { get; }
        public abstract string SuositteleJasenyysTeksti { get; }

        /// <summary>
        /// This pair of title and description strings is read separately for each of two front-page
        /// entries, so the EN and FI values should stay paired by topic.
        /// </summary>
        public abstract string EtusivuOtsikkoJasenasiat { get; }
        public abstract string EtusivuKuvausJasenasiat { get; }
        public abstract string EtusivuOtsikkoTyosuhdeasiat { get; }
        public abstract string EtusivuKuvausTyosuhdeasiat { get; }

        /// <summary>
        /// These properties cover the contact feature: page titles, explanatory text, list card
        /// labels, the new-request button, the empty-list view and the speaker labels in a
        /// conversation.
        /// </summary>
        public abstract string YhteydenottoJasenasiaSivuOtsikko { get; }
        public abstract string YhteydenottoTyosuhdeasiaSivuOtsikko { get; }
        public abstract string YhteydenottoJasenasiaOtsikko { get; }
        public abstract string YhteydenottoTyosuhdeasiaOtsikko { get; }
        public abstract string YhteydenottoJasenasiaSelostus { get; }
        public abstract string YhteydenottoTyosuhdeasiaSelostus { get; }
        public abstract string YhteydenottoCardOtsikkoJasenasia { get; }
        public abstract string YhteydenottoCardOtsikkoTyosuhdeasia { get; }
        public abstract string YhteydenottoCardJatetty { get; }
        public abstract string YhteydenottoCardVastattu { get; }
        public abstract string YhteydenottoCardAvaa { get; }
        public abstract string YhteydenottoUusiYhteydenotto { get; }
        public abstract string YhteydenottoEmptyViewHeader { get; }
        public abstract string YhteydenottoEmptyViewBody { get; }
        public abstract string YhteydenottoKeskusteluVastaa { get; }
        public abstract string YhteydenottoKeskusteluEvdanor { get; }
        public abstract string YhteydenottoKeskusteluSina { get; }

        /// <summary>
        /// These members are not virtual, so a subclass can't localize them; every language gets
        /// the same value. Each icon string is a single code point in the Unicode private use
        /// range, which has no standard glyph, so it only shows correctly with a font that maps
        /// that code point.
        /// </summary>
        public string IconOmatTiedotAmmattiosastoni => "\uf1ad";
        public string IconEtusivuLinkit => "\uf0c1";
        public string IconEtusivuInfopankki => "\uf05a";
        public string IconEtusivuJasenasiat => "\uF82D";
        public string IconEtusivuTyosuhdeasiat => "\uF4A5";
        /// <summary>
        /// This link is identical for both languages because it is not overridden.
        /// </summary>
        public string RekisteriselosteUrl => "https://www.union.example/fi/tietosuoja-ja-rekisteriselosteet";
        /// <summary>
        /// The share title is shared across languages, unlike the share message texts, which each
        /// subclass overrides.
        /// </summary>
        public string ShareAppTitle => "Evdanor mobiilisovellus";
        /// <summary>
        /// This is a composite format string with three placeholders, filled in order into the
        /// chatid, queueid and token query parameters. For example,
        /// string.Format(YhteydenottoKeskusteluUrl, 5, 2, "abc") yields chatid=5, queueid=2 and
        /// token=abc. string.Format inserts values unescaped, so the caller must URL-encode any
        /// argument that may contain characters such as &amp; or =.
        /// </summary>
        public string YhteydenottoKeskusteluUrl => "https://kilta.union.example/kirjaudu.aspx?source=mobiili&requestpage=qa&chatid={0}&queueid={1}&token={2}";
        /// <summary>
        /// The only placeholder {0} receives the token. A call that passes no argument throws
        /// FormatException, and an unescaped token with reserved characters would break the query
        /// string.
        /// </summary>
        public string UusiTyosuhdeasiaUrl => "https://kilta.union.example/kirjaudu.aspx?source=mobiili&requestpage=contactformtyosuhde&token={0}";
        /// <summary>
        /// This link matches the one above except for its requestpage value, and it is formatted
        /// the same way, with the token as the only argument.
        /// </summary>
        public string UusiJasenasiaUrl => "https://kilta.union.example/kirjaudu.aspx?source=mobiili&requestpage=contactformjasen&token={0}";

    }

    /// <summary>
    /// The English implementation of every abstract string. Its getters return literals and hold no
    /// other logic.
    /// </summary>
    [LanguageResource("en")]
    public class CustomContentEN : CustomContent
    {
        /// <summary>
        /// Strings here are shown to users exactly as written. No formatting is applied to this
        /// class's values in the code shown, so braces in them would be harmless.
        /// </summary>
        public override string LoginOhje => "Login to the app using the same credentials that you use for Evdanor's website.";

        public override string LoginJasennumero => "Username (membership number)";

        public override string Ammattiosasto => "Union branch number";

        public override string RekisteriselosteTeksti => "Privacy policy";

        public override string AmmattiosastonEdut => "Local union benefits";

        public override string EiAmmattiosastonEtuja => "Your local union hasn't added any locally negotiated member benefits.";

        public override string LueLisaa => "Read more";

        public override string SelaaAmmattiosastonEtuja => "Browse benefits provided by your local union";

        public override string Tietopankki => "Information bank";

        public override string TyoelamaopasAuttaaOngelmatilanteissa => "Employment guide helps with work related problems";

        public override string Jasenlaji => "Member type";

        public override string Yhteystiedot => "Contact information";

        public override string Luottamusmiehet => "Shop stewards";

        public override string KirjautumisenInfoTeksti => "Not a member yet?";

        public override string KirjautumisenInfoUrlTeksti => "Join";

        public override string KuvausOmatTiedot => "View and update your personal information and pay your membership fees";

        public override string UnohtuikoSalasana => "Forgot your password?";

        public override string UudenSalasananTilaus => "Order a new password";

        public override string OmaPuhelin => "Own telephone";

        public override string Tyopuhelin => "Work telephone";

        public override string TehtavaEmail => "Task email";

        public override string YhteystietojenTallennusohje => "If you want to change other member infomation, click here.";

        public override string SelaaLinkkeja => "Browse Evdanor links";

        public override string ValintaSuositteleJasenyytta => "Recommend membership";

        public override string ValintaSuositteleOpiskelijajasenyytta => "Recommend student membership";

        public override string ValintaLiitaJaseneksi => "Invite new member";

        public override string ValintaLiitaOpiskelijajaseneksi => "Invite new student member";

        public override string SuositteleJasenyysOpiskelijaTeksti => "Hi, would you be interested in Evdanor's student membership? Join Evdanor here:";
        public override string SuositteleJasenyysTeksti => "Hi, I thought you might be interested in Evdanor’s membership. Join Evdanor here:";

        public override string EtusivuOtsikkoJasenasiat => "Member service";

        public override string EtusivuKuvausJasenasiat => "Ask about membership";

        public override string EtusivuOtsikkoTyosuhdeasiat => "Employment relationship";

        public override string EtusivuKuvausTyosuhdeasiat => "Ask for advice in employment relationship";

        public override string YhteydenottoJasenasiaSivuOtsikko => "";

        public override string YhteydenottoTyosuhdeasiaSivuOtsikko => "";

        public override string YhteydenottoJasenasiaOtsikko => "";

        public override string YhteydenottoTyosuhdeasiaOtsikko => "";

        public override string YhteydenottoJasenasiaSelostus => "";

        public override string YhteydenottoTyosuhdeasiaSelostus => "";

        public override string YhteydenottoCardAvaa => "Open";

        /// <summary>
        /// The button label ends with a space and a private-use glyph, so it needs the same icon
        /// font as the base class icons to show correctly.
        /// </summary>
        public override string YhteydenottoUusiYhteydenotto => "NEW SUPPORT REQUEST \uf08e";

        public override string YhteydenottoCardOtsikkoJasenasia => "";

        public override string YhteydenottoCardOtsikkoTyosuhdeasia => "";

        public override string YhteydenottoCardJatetty => "";

        public override string YhteydenottoCardVastattu => "";

        public override string YhteydenottoEmptyViewHeader => "No previous contacts";

        public override string YhteydenottoEmptyViewBody => "Create a new one";

        public override string YhteydenottoKeskusteluVastaa => "REPLY \uf08e";

        public override string YhteydenottoKeskusteluEvdanor => "Evdanor:";

        public override string YhteydenottoKeskusteluSina => "You:";
    }

    /// <summary>
    /// The Finnish implementation. It overrides the same set of abstract members as the English
    /// class, in a different order, which has no effect.
    /// </summary>
    [LanguageResource("fi")]
    public class CustomContentFI : CustomContent
    {
        public override string LoginOhje => "Kirjaudu sovellukseen tunnuksilla, joilla kirjaudut Tehyn verkkosivuille.";

        public override string LoginJasennumero => "Käyttäjätunnus (jäsennumero)";

        public override string Ammattiosasto => "Ammattiosaston numero";

        public override string RekisteriselosteTeksti => "Tietosuoja- ja rekisteriselosteet";

        public override string AmmattiosastonEdut => "Ammattiosaston edut";

        public override string LueLisaa => "Lue lisää";

        public override string EiAmmattiosastonEtuja => "Ammattiosastosi ei ole vielä lisännyt sovellukseen paikallisesti neuvoteltuja etuja.";

        public override string SelaaAmmattiosastonEtuja => "Selaa ammattiosastosi tarjoamia etuja";

        public override string Tietopankki => "Tietopankki";

        public override string TyoelamaopasAuttaaOngelmatilanteissa => "Työelämäopas auttaa ongelmatilanteissa";

        public override string Jasenlaji => "Jäsenlaji";

        public override string Yhteystiedot => "Yhteystiedot";

        public override string Luottamusmiehet => "Luottamusmiehet";

        public override string KirjautumisenInfoTeksti => "Etkö ole vielä jäsen?";

        public override string KirjautumisenInfoUrlTeksti => "Liity";

        public override string KuvausOmatTiedot => "Katsele ja päivitä tietojasi ja maksa jäsenmaksusi";

        public override string UnohtuikoSalasana => "Unohtuiko salasana?";

        public override string UudenSalasananTilaus => "Uuden salasanan tilaus";

        public override string OmaPuhelin => "Oma puhelin";

        public override string Tyopuhelin => "Työpuhelin";

        public override string TehtavaEmail => "Tehtävän sähköposti";

        public override string YhteystietojenTallennusohje => "Jos haluat muokata muita jäsentietojasi, siirry tästä muutoslomakkeelle.";

        public override string SelaaLinkkeja => "Selaa Tehyn linkkejä";

        public override string ValintaSuositteleJasenyytta => "Suosittele jäsenyyttä";

        public override string ValintaSuositteleOpiskelijajasenyytta => "Suosittele opiskelijajäsenyyttä";

        public override string ValintaLiitaJaseneksi => "Liitä jäseneksi";

        public override string ValintaLiitaOpiskelijajaseneksi => "Liitä opiskelijajäseneksi";

        public override string SuositteleJasenyysOpiskelijaTeksti => "Hei, olisitko kiinnostunut Tehyn opiskelijajäsenyydestä? Liity Tehyyn täällä:";
        public override string SuositteleJasenyysTeksti => "Hei, ajattelin, että voisit olla kiinnostunut Tehyn jäsenyydestä. Liity Tehyyn täältä:";

        public override string EtusivuOtsikkoJasenasiat => "Jäsenpalvelu";

        public override string EtusivuKuvausJasenasiat => "Kysy jäsenyydestä";

        public override string EtusivuOtsikkoTyosuhdeasiat => "Työsuhdeneuvonta";

        public override string EtusivuKuvausTyosuhdeasiat => "Kysy työsuhdeasiasta";

        /// <summary>
        /// Unlike some English counterparts, the Finnish contact titles and explanations contain
        /// real text, so layouts that show them should be checked with both languages.
        /// </summary>
        public override string YhteydenottoJasenasiaSivuOtsikko => "Jäsenasia";

        public override string YhteydenottoTyosuhdeasiaSivuOtsikko => "Työsuhdeasia";

        public override string YhteydenottoJasenasiaOtsikko => "Yhteydenotto: Jäsenasia";

        public override string YhteydenottoTyosuhdeasiaOtsikko => "Yhteydenotto: Työsuhdeasia";

        public override string YhteydenottoJasenasiaSelostus => "Alla olevasta listasta näet aiemmin jättämäsi yhteydenotot ja niihin tulleet vastaukset jäsenpalvelusta. Voit jättää uuden yhteydenoton alla olevan painikkeen avulla.";

        public override string YhteydenottoTyosuhdeasiaSelostus => "Alla olevasta listasta näet aiemmin jättämäsi yhteydenotot ja niihin tulleet vastaukset jäsenpalvelusta. Voit jättää uuden yhteydenoton alla olevan painikkeen avulla.";

        public override string YhteydenottoUusiYhteydenotto => "UUSI YHTEYDENOTTO \uf08e";

        /// <summary>
        /// These card labels end with a colon and a space, so any value appended directly lands
        /// after the space. Trimming them would run the label and value together.
        /// </summary>
        public override string YhteydenottoCardOtsikkoJasenasia => "Jäsenasia: ";

        public override string YhteydenottoCardOtsikkoTyosuhdeasia => "Työsuhdeasia: ";

        /// <summary>
        /// The submitted and answered labels follow the same trailing colon and space pattern as
        /// the card titles above.
        /// </summary>
        public override string YhteydenottoCardJatetty => "Yhteydenotto jätetty: ";

        public override string YhteydenottoCardVastattu => "Vastattu: ";

        public override string YhteydenottoCardAvaa => "Avaa";

        public override string YhteydenottoEmptyViewHeader => "Ei aiempia yhteydenottoja";

        public override string YhteydenottoEmptyViewBody => "Luo uusi ylempää";

        /// <summary>
        /// The reply label ends with a private-use glyph, just like the new-request button above.
        /// </summary>
        public override string YhteydenottoKeskusteluVastaa => "VASTAA \uf08e";

        public override string YhteydenottoKeskusteluEvdanor => "Evdanor:";

        /// <summary>
        /// This conversation label identifies the user's own messages, and the line above labels
        /// the other party's replies.
        /// </summary>
        public override string YhteydenottoKeskusteluSina => "Sinä:";
    }
}
