namespace KiltaMobiili.BLL
{
    /// <summary>
    /// Enums that set explicit values fix those numbers. In an enum that starts at 1, each later
    /// member takes the previous value plus one, so reordering or inserting members shifts their
    /// values.
    /// </summary>
    public enum TokenType
    {
        stringLiteral,
        bearerToken,
        refreshToken
    }

    /// <summary>
    /// Starts at 1, so the default value 0 matches no member.
    /// </summary>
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
    }

    public enum PlatformCode
    {
        Android = 1,
        iOS = 2
    }

    public enum MobileAppVersionStatusCode
    {
        Availabe = 1,
        UpdateAvailable = 2,
        UpdateRequired = 3,
        Locked = 4,
        NotAvailable = 5,
        InvalidVersionNumber = 6
    }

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
        TokenExpired
    }
    
    /// <summary>
    /// 0 is named explicitly as "not set", so a default value is meaningful here.
    /// </summary>
    public enum JasenetuTyyppi
    {
        EiAsetettu = 0,
        Yleinen = 1,
        Rajoitettu = 2,
        Arvonta = 3
    }

    public enum TapahtumaIlmoTyyppi
    {
        PikaIlmo = 1,
        NettiIlmo,
        EiKaytossa
    }

    public enum IlmoittaumisTyyppiIdGarvivel
    {
        KillanKautta = 1,
        EiIlmoittautumista,
        PoikkeavaUrl
    }

    /// <summary>
    /// Only the value 2 is defined, and other numbers have no name.
    /// </summary>
    public enum TapahtumaOsallistujaTyyppi
    {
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
        Vuosikoonti
    }
}
