/*
 * Reports page loads and HTTP errors from the Android web view back to the HybridWebView element.
 * A finished page raises the element's navigated event as a success, a 401 asks the element to
 * update the login, and a 500 or 502 sends it to its error page. The renderer is held only through
 * a weak reference, so this client does not keep it alive. Every callback does nothing once the
 * renderer or its element is gone.
 */
using KiltaMobiili.CustomControls;
using Android.Graphics;
using Android.Webkit;
using System;
using Android.Content;

namespace KiltaMobiili.Droid.ExportRenderers
{
    /// <summary>
    /// Web client renderer used by the custom <see cref="HybridWebView"/>;
    /// 
    /// NOTE: Mostly copy-paste from the Xamarin example.
    /// </summary>
    public class HybridWebViewClient : WebViewClient
    {
        string _javascript;

        readonly System.WeakReference<HybridWebViewRenderer> _hybridWebViewRenderer;

        public HybridWebViewClient(HybridWebViewRenderer hybridRenderer)
        {
            _hybridWebViewRenderer = new System.WeakReference<HybridWebViewRenderer>(hybridRenderer);
        }

        public HybridWebViewClient(HybridWebViewRenderer hybridRenderer, string javascript)
        {
            _hybridWebViewRenderer = new System.WeakReference<HybridWebViewRenderer>(hybridRenderer);
            _javascript = javascript;
        }

        HybridWebViewRenderer GetRenderer()
        {
            if (_hybridWebViewRenderer != null && _hybridWebViewRenderer.TryGetTarget(out var hybridRenderer))
            {
                return hybridRenderer;
            }

            return null;
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);

            // The navigation event kind is left at the enum's default, and the result is always
            // Success, whatever HTTP status the page had.
            GetRenderer()?.Element?.SendNavigated(new Xamarin.Forms.WebNavigatedEventArgs(default(Xamarin.Forms.WebNavigationEvent), new Xamarin.Forms.UrlWebViewSource { Url = url }, url, Xamarin.Forms.WebNavigationResult.Success));
        }

        /// <summary>
        /// Other statuses, such as 404 or 503, get no handling here.
        /// </summary>
        public override void OnReceivedHttpError(Android.Webkit.WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
        {
            if (errorResponse.StatusCode == 401)
            {
                GetRenderer()?.Element?.InvokeLoginUpdate();
            }
            else if(errorResponse.StatusCode == 500 || errorResponse.StatusCode == 502)
            {
                GetRenderer()?.Element?.ErrorPageRedirect();
            }
        }
    }
}
