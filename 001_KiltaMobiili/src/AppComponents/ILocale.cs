/*
 * Declares a platform service that returns the current region and language code as strings.
 */
namespace KiltaMobiili.AppComponents
{
    public interface ILocale
    {
        string GetCurrentRegion();
        string GetCurrentLanguageCode();
    }
}
