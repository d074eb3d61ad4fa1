/*
 * Deletes every cookie held by the Android CookieManager, which WebView instances in the app
 * share.
 */
using Android.Webkit;
using KiltaMobiili.AppComponents;
using Xamarin.Forms;

[assembly: Dependency(typeof(KiltaMobiili.Droid.DependencyServices.WebViewHandler_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class WebViewHandler_Android : IWebViewHandler
    {
        public void ClearWebView()
        {
            var cookieManager = CookieManager.Instance;
            cookieManager.RemoveAllCookie();
        }

    }
}
