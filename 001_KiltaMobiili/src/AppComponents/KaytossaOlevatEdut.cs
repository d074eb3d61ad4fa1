/*
 * Values numbered from 1, LiitonEdut = 1 to Ammattiosastot = 4; 0, the default value, has no name.
 */
namespace KiltaMobiili.AppComponents
{
    public enum KaytossaOlevatEdut
    {
        LiitonEdut = 1,
        YhdistyksenJaLiitonEdut,
        Alueelliset,
        Ammattiosastot
    }
}
