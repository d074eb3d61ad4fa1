/*
 * Hosts a HybridWebView in a native Android WebView and loads its page with custom request
 * headers. When an element is attached, it creates the WebView if needed, enables JavaScript,
 * installs a HybridWebViewClient for navigation and error callbacks, and loads the page. When an
 * element is detached, it removes the "jsBridge" interface and calls the old element's Cleanup.
 * Each change of the Source property reloads the page on the main thread.
 */
using KiltaMobiili.CustomControls;
using Android.Content;
using Android.Webkit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System.Collections.Generic;
using System.Threading.Tasks;
using KiltaMobiili.Language;

[assembly: ExportRenderer(typeof(HybridWebView), typeof(KiltaMobiili.Droid.ExportRenderers.HybridWebViewRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    /// <summary>
    /// Renderer for the <see cref="HybridWebView"/> used in the app.
    /// 
    /// NOTE: Most of this is from the Xamarin documentation example broken only  creating the actual control and initializing it.
    /// </summary>
    public class HybridWebViewRenderer : ViewRenderer<HybridWebView, Android.Webkit.WebView>
    {
        private readonly Context _context;

        private Android.Webkit.WebView webView { get; set; }

        /// <summary>
        /// A new dictionary is built on each read, so every load sends the element's current header
        /// value, page request and selected language.
        /// </summary>
        Dictionary<string, string> _headers
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Tokenheader", Element.CustomHeader },
                    { "Pagerequest", Element.PageRequest },
                    { "Langrequest", LanguageManager.SelectedLanguage.Value },
                };
            }
        }

        public HybridWebViewRenderer(Context context) : base(context) 
        {
            _context = context;
            // No native control exists yet at construction, so webView is really assigned in
            // OnElementChanged.
            webView = Control;
        }

        /// <summary>
        /// The custom element has changed.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<HybridWebView> e)
        {
            base.OnElementChanged(e);

            // The native view is created only once, and a later element reuses the same WebView.
            if (Control is null)
            {
                webView = new Android.Webkit.WebView(_context);
                SetNativeControl(webView);
            }

            if (e.OldElement != null)
            {
                Control.RemoveJavascriptInterface("jsBridge");
                var hybridWebsView = e.OldElement;
                hybridWebsView.Cleanup();
            }

            if (e.NewElement != null)
            {
                webView.Settings.JavaScriptEnabled = true;
                webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
                webView.Settings.SetEnableSmoothTransition(true);
                // The client receives this renderer, so its callbacks reach whichever Element is
                // current.
                webView.SetWebViewClient(new HybridWebViewClient(this));

                LoadPage();
            }
        }

        /// <summary>
        /// The custom element has changed based on the specified property.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == nameof(HybridWebView.Source))
            {
                // The load is posted to the main thread because WebView methods must run on the UI
                // thread.
                Task.Run(() => Device.BeginInvokeOnMainThread(() => LoadPage()));
            }
        }

        /// <summary>
        /// The URL is the source URL, then "/", then the page request: a Url of "base" and a
        /// PageRequest of "news" give "base/news". The cast yields null for a source that is not a
        /// UrlWebViewSource, and reading Url then throws.
        /// </summary>
        void LoadPage() => webView.LoadUrl((Element.Source as UrlWebViewSource).Url + "/" + Element.PageRequest, _headers);
    }
}
