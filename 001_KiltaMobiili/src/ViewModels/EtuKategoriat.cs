/*
 * Categories numbered from 0; Valtakunnalliset is 0, the value an unset field holds.
 */
namespace KiltaMobiili.ViewModels
{
    public enum EtuKategoriat
    {
        Valtakunnalliset,
        Yhdistyskohtaiset,
        Alueelliset
    }
}
