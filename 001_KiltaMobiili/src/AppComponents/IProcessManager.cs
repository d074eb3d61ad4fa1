/*
 * Declares a platform service that closes the app.
 */
namespace KiltaMobiili.AppComponents
{
    public interface IProcessManager
    {
        void CloseApp();
    }
}
