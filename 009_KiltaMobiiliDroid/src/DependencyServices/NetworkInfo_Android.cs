/*
 * Reports to shared code whether the device is on a connected network, using the active network
 * info from the system ConnectivityManager.
 */
using Android.App;
using Android.Content;
using Android.Net;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Droid.DependencyServices;
using Xamarin.Forms;

[assembly: Dependency(typeof(NetworkInfo_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class NetworkInfo_Android : INetworkInfo
    {
        public bool IsConnectionAvailable()
        {
            ConnectivityManager cm = (ConnectivityManager)global::Android.App.Application.Context.GetSystemService("connectivity");
            NetworkInfo ni = cm.ActiveNetworkInfo;
            // ActiveNetworkInfo is null when there is no default network, and that counts as
            // offline.
            return (ni != null && ni.IsConnected);
        }
    }
}
