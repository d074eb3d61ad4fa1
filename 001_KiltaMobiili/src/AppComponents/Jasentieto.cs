/*
 * Values numbered from 1, Etunimi = 1 through Sahkoposti = 10, so the default value 0 has no name.
 */
namespace KiltaMobiili.AppComponents
{
    public enum Jasentieto
    {
        Etunimi = 1,
        Sukunimi,
        Osoite,
        Puhelin,
        Matkapuhelin,
        Email,
        Email2,
        Syntymavuosi,
        Rekisteritilanne,
        Sahkoposti
    }
}
