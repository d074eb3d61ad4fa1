/*
 * Declares a platform service that opens a URL, with a flag for animation.
 */
namespace KiltaMobiili.AppComponents
{
    public interface INativeBrowserLauncher
    {
        void Launch(string Url, bool animate);
    }
}
