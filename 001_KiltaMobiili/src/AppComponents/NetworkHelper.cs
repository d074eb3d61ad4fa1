/*
 * Wraps the platform INetworkInfo implementation, resolved once from DependencyService at
 * construction, and forwards connectivity checks to it.
 */
using Xamarin.Forms;

namespace KiltaMobiili.AppComponents
{
    public class NetworkHelper
    {
        private readonly INetworkInfo _networkInfo;

        public NetworkHelper()
        {
            _networkInfo = DependencyService.Get<INetworkInfo>();
        }

        public bool IsConnectionAvailable()
        {
            return _networkInfo.IsConnectionAvailable();
        }
    }
}
