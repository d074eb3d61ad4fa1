/*
 * Numbered 1 to 8, with names and numbers matching Jasentieto's first eight members.
 */
namespace KiltaMobiili.AppComponents
{
    public enum ValidoitavaJasentieto
    {
        Etunimi = 1,
        Sukunimi,
        Osoite,
        Puhelin,
        Matkapuhelin,
        Email,
        Email2,
        Syntymavuosi
    }
}
