/*
 * Declares a platform check that reports whether a network connection is available.
 */
namespace KiltaMobiili.AppComponents
{
    public interface INetworkInfo
    {
        bool IsConnectionAvailable();
    }
}
