/*
 * Declares the shared enumerations of the business layer: token kinds, organisation types, change
 * flags for mobile messages, notice types, platforms, app-version statuses, API result codes, and
 * member-benefit, event-registration and payment categories. Several enums add alias members that
 * reuse an earlier member's value, so comparisons and switches treat the two names as one value.
 * Apart from TokenType and JasenetuTyyppi, each enum starts numbering at 1 or higher, so a default
 * (zero) value of those matches no named member.
 */
namespace KiltaMobiili.BLL
{
    /// <summary>
    /// Members without explicit values are numbered from 0: stringLiteral 0, bearerToken 1,
    /// refreshToken 2, Kilta 3, Deviceid 4, Ordinary 5, OAuth 6 and AccessToken 7.
    /// </summary>
    public enum TokenType
    {
        stringLiteral,
        bearerToken,
        refreshToken,
        /// <summary>
        /// Kiltan oma tunniste; kulkee kyselyparametrina authToken.
        /// </summary>
        Kilta,
        /// <summary>
        /// Laitetunnisteeseen sidottu tunniste; kulkee kyselyparametrina authToken.
        /// </summary>
        Deviceid,
        /// <summary>
        /// Tavallisella (ei OAuth) kirjautumisella saatu tunniste; kulkee kyselyparametrina authToken.
        /// </summary>
        Ordinary,
        /// <summary>
        /// OAuth-kirjautumisella saatu tunniste; kulkee Authorization: Bearer -otsakkeessa.
        /// </summary>
        OAuth,
        /// <summary>
        /// Merkkijonona annettu käyttöoikeustunniste; kulkee Authorization: Bearer -otsakkeessa.
        /// </summary>
        AccessToken,
        /// <summary>
        /// Bearer and Refresh are aliases that equal bearerToken (1) and refreshToken (2). Because
        /// they refer to those members by name, they keep matching them if the numbering shifts.
        /// </summary>
        Bearer = bearerToken,
        Refresh = refreshToken,
        /// <summary>
        /// Sama kuin Ordinary.
        /// </summary>
        Normal = Ordinary
    }

    public enum OrganisaatiotyyppiAIA
    {
        Liitto = 1,
        Organisaatio,
        Valittaja,
        Paikallisyhdistys,
        YritysYhteiso
    }

    public enum Organisaatiotyyppi
    {
        Liitto = 1,
        Piiri,
        Paikallisyhdistys,
        Organisaatio
    };

    public enum MobiiliviestienOhjaus
    {
        New = 1,
        Modified,
        Deleted
    }

    public enum HuomioTyyppi
    {
        YllapitoHuomio = 1,
        VaaliHuomio,
        Huomio
    }

    public enum PlatformCode
    {
        Android = 1,
        iOS = 2
    }

    public enum MobileAppVersionStatusCode
    {
        /// <summary>
        /// The values 1 to 11 are fixed explicitly, so reordering or inserting members does not
        /// change any existing number.
        /// </summary>
        Availabe = 1,
        UpdateAvailable = 2,
        UpdateRequired = 3,
        Locked = 4,
        NotAvailable = 5,
        InvalidVersionNumber = 6,
        SuostutellaanPaivityksuetta = 7,
        PaivitysVaaditaan = 8,
        ViestiMista = 9,
        JarjestelmaHairio = 10,
        PaivitysEiTarvitse = 11
    }

    /// <summary>
    /// Numbering runs implicitly from Ok = 1, so ConnectionError is 11 and the Mobiilikortti codes
    /// run from 17 to 22.
    /// </summary>
    public enum ApiResultStatusCode
    {
        Ok = 1,
        InvalidCredentials,
        InvalidQuery,
        OtherError,
        MembershipExpired,
        CredentialsRevoked,
        NotRegistered,
        AlreadyExists,
        ItemExpired,
        TokenExpired,
        /// <summary>
        /// Palvelimeen ei saatu yhteyttä (ei verkkoa, palvelin ei vastaa).
        /// </summary>
        ConnectionError,
        Error,
        ErrorResponse,
        ServerError,
        ParsingFailed,
        StatusErrorInvalidRequest,
        MobiilikorttiKayttajaEiVielaRekisteroitynyt,
        MobiilikorttiKayttajaUnconfirmed,
        MobiilikorttiInvalidPhoneNumberOrEmail,
        MobiilikorttiKayttajaDeleted,
        MobiilikorttiKayttajaNotFound,
        MobiilikorttiValidityExpired,
        /// <summary>
        /// OK, StatusOk and Success all equal Ok (1), and JasenyysPaattynyt equals
        /// MembershipExpired (5). A plain member added below would get 6 and collide with
        /// CredentialsRevoked.
        /// </summary>
        OK = Ok,
        StatusOk = Ok,
        Success = Ok,
        JasenyysPaattynyt = MembershipExpired
    }
    
    public enum JasenetuTyyppi
    {
        /// <summary>
        /// EiAsetettu is 0, so an unset field of this type reads as EiAsetettu.
        /// </summary>
        EiAsetettu = 0,
        Yleinen = 1,
        Rajoitettu = 2,
        Arvonta = 3,
        Palveluntarjoaja = 4,
        Selaa = 5
    }

    public enum TapahtumaIlmoTyyppi
    {
        PikaIlmo = 1,
        NettiIlmo,
        EiKaytossa,
        EiMahdollista,
        Jasenportaali,
        Web,
        CheckBox,
        KutsumakuuTapahtumat
    }

    public enum IlmoittaumisTyyppiIdGarvivel
    {
        KillanKautta = 1,
        EiIlmoittautumista,
        PoikkeavaUrl,
        Kaikki,
        Jasenet_tai_ei_jasenet
    }

    public enum TapahtumaOsallistujaTyyppi
    {
        /// <summary>
        /// Only the value 2 has a name here; other integers can still be cast to this type.
        /// </summary>
        Osallistuja = 2
    }

    public enum JasenmaksuTila
    {
        Avoin = 1,
        Hyvaksymatta, 
        Hyvaksytty,
        Hyvitetty
    }

    public enum JasenmaksuTyyppi
    {
        Suoritus = 1,
        KohdistamatonSelvitys,
        HyvaksyttySelvitys,
        Korjaus,
        Maksuvapautus,
        Palautus,
        Lasku,
        Vuosikoonti,
        /// <summary>
        /// Vapautus equals Maksuvapautus (5). A plain member added after it would get 6 and clash
        /// with Palautus.
        /// </summary>
        Vapautus = Maksuvapautus
    }
}
