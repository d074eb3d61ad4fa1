/*
 * Holds the app-specific UI texts in two classes. CustomContent carries the Finnish strings and
 * CustomContentEN overrides each of them with English. Every text is a virtual get-only property
 * returning a literal, so reading through the base type yields the chosen variant's string. A
 * property left without an override would fall back to Finnish. The instance in use is obtained
 * through LanguageManagerGarvivel.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.WebApi;
using System.Net.Http;

namespace Garvivel.Language
{
    /// <summary>
    /// Tagged with an empty language code, whereas the English subclass is tagged en.
    /// </summary>
    [LanguageResource("")]
    public class CustomContent
    {
        /// <summary>
        /// Shown by YhdistyskorttiViewModelGarvivel as the heading for an association card's
        /// additional information.
        /// </summary>
        public virtual string AjoneuvojenLkm { get => "Ajoneuvojen lukumäärä"; }
        public virtual string AlueellisetEdut { get => "Alueelliset edut"; }
        public virtual string AnnettuaJasennumeroaEiOleOlemassa { get => "Annettua jäsennumeroa ei ole olemassa"; }
        public virtual string EiVerkkoyhteytta { get => "Tietoja ei voida näyttää, koska verkkoyhteyttä ei ole käytettävissä"; }
        public virtual string Jasentiedot { get => "Jäsentiedot"; }
        public virtual string KatseleJaPaivitaTietojasi { get => "Katsele ja päivitä jäsentietojasi"; }
        public virtual string Kayttajatiedot { get => "Käyttäjätiedot"; }
        public virtual string KayttooikeusOnPeruttu { get => "Käyttöoikeus on peruutettu"; }
        public virtual string LahetaTiedot { get => "Lähetä tiedot"; }
        public virtual string Luotu { get => "Luotu"; }
        public virtual string MuutKayttajat { get => "Muut käyttäjät"; }
        public virtual string OmatTiedot { get => "Omat tiedot"; }
        public virtual string Rekisteroityminen { get => "Rekisteröityminen"; }
        public virtual string RekisteroityminenInfo { get => "Rekisteröitymisen jälkeen saat syöttämääsi puhelinnumeroon tekstiviestin, jolla pääset kirjautumaan sovellukseen."; }
        public virtual string Rooli { get => "Rooli"; }
        public virtual string SyotaKirjautumiskoodi { get => "Syötä kirjautumiskoodi"; }
        public virtual string SyotaTekstiviestinaSaamasiKoodi { get => "Syötä tekstiviestinä saamasi kirjautumiskoodi"; }
        /// <summary>
        /// Shown by SyotaKoodiViewModel when looking up the user's details fails.
        /// </summary>
        public virtual string Tiedonhakuvirheviesti { get => "Tietojen lataamisessa ilmeni tilapäinen ongelma. Ole hyvä ja yritä myöhemmin uudelleen."; }
        public virtual string TarkasteleAlueellisiaEtuja { get => "Tarkastele alueyhdistystesi tarjoamia etuja"; }
        /// <summary>
        /// Appended under the user name on the membership card of an official by
        /// TahoViewModelGarvivel.
        /// </summary>
        public virtual string Toimihenkilo { get => "Toimihenkilö"; }
        public virtual string TunnusPeruttu { get => "Tunnus peruttu"; }
        public virtual string ViestiLahetettiinNumeroon { get => "Viesti lähetettiin numeroon:"; }
        /// <summary>
        /// Shares its Finnish text with Jasentiedot, but the two differ in English.
        /// </summary>
        public virtual string GarvivelJasentiedot { get => "Jäsentiedot"; }
        public virtual string GarvivelYhdistystiedot { get => "Yhdistystiedot"; }
        /// <summary>
        /// The card title is the same literal in both languages.
        /// </summary>
        public virtual string GarvivelJasenkortti { get => "GARVIVEL"; }
    }

    [LanguageResource("en")]
    public class CustomContentEN : CustomContent
    {
        public override string AjoneuvojenLkm { get => "Number of vehicles"; }
        public override string AlueellisetEdut { get => "Regional benefits"; }
        public override string AnnettuaJasennumeroaEiOleOlemassa { get => "Given membership number does not exist"; }
        public override string EiVerkkoyhteytta { get => "The information cannot be displayed because network connection is not available"; }
        public override string Kayttajatiedot { get => "User information"; }
        public override string KayttooikeusOnPeruttu { get => "The credentilas have been revoked"; }
        public override string LahetaTiedot { get => "Submit data"; }
        public override string Luotu { get => "Created"; }
        public override string MuutKayttajat { get => "Other users"; }
        public override string OmatTiedot { get => "My information"; }
        public override string Rekisteroityminen { get => "Registering"; }
        public override string RekisteroityminenInfo { get => "After the registration a code will be sent to the phone number you entered. Complete the login process by entering the code."; }
        public override string Rooli { get => "Role"; }
        public override string SyotaKirjautumiskoodi { get => "Enter the login code"; }
        public override string SyotaTekstiviestinaSaamasiKoodi { get => "Enter the code you received in an SMS"; }
        public override string TarkasteleAlueellisiaEtuja { get => "View benefits provided by your regional associations"; }
        public override string Tiedonhakuvirheviesti { get => "A temporary problem occured while loading data. Please try again later."; }
        public override string Toimihenkilo { get => "Official"; }
        /// <summary>
        /// Translated as My profile, whereas GarvivelJasentiedot becomes Membership Info, though
        /// both read Jäsentiedot in Finnish.
        /// </summary>
        public override string Jasentiedot { get => "My profile"; }
        public override string KatseleJaPaivitaTietojasi { get => "View and update your membership information"; }
        public override string TunnusPeruttu { get => "Credentials revoked"; }
        public override string ViestiLahetettiinNumeroon { get => "The message was sent to number:"; }
        public override string GarvivelJasentiedot { get => "Membership Info"; }
        public override string GarvivelYhdistystiedot { get => "Association info"; }
        public override string GarvivelJasenkortti { get => "GARVIVEL"; }
}
}
