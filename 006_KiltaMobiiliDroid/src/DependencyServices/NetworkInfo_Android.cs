/*
 * Reports whether the device has an active network that is connected, as read from the system
 * connectivity service.
 */
using KiltaMobiili.AppComponents;
using Android.App;
using Android.Net;

[assembly: Xamarin.Forms.Dependency(typeof(KiltaMobiili.Droid.DependencyServices.NetworkInfo_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class NetworkInfo_Android : INetworkInfo
    {
        public bool IsConnectionAvailable()
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)Application.Context.GetSystemService("connectivity");
            NetworkInfo activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
            // With no active network the value is null, which counts as no connection.
            return activeNetworkInfo != null && activeNetworkInfo.IsConnected;
        }
    }
}
