/*
 * Numbered 1 to 10; members 1 to 8 match Jasentieto's names and numbers, but 9 and 10 differ.
 */
namespace KiltaMobiili.AppComponents
{
    public enum MuokattavaJasentieto
    {
        Etunimi = 1,
        Sukunimi,
        Osoite,
        Puhelin,
        Matkapuhelin,
        Email,
        Email2,
        Syntymavuosi,
        Jasennumero,
        Jasenyhdistys
    }
}
