// Stands in for the view classes of Mono.Android that the heads' renderers touch: Android.Views (View,
// ViewGroup), Android.Widget (TextView, EditText, Button, Toast, which is printed and recorded),
// Android.Text, Android.Graphics (Color, Typeface, drawables) and Android.Webkit (a WebView that loads
// its address over HTTP and reports start, finish and HTTP errors to its client). The views keep what a
// renderer sets (colours, background, border, input), which Phone.NativeView describes.
using System;
using System.Collections.Generic;
using System.Net.Http;
using AndroidPhone;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View : Java.Lang.Object
    {
        public View(Android.Content.Context context) { Context = context; }

        public Android.Content.Context Context { get; }

        public ViewStates Visibility { get; set; }

        internal Android.Graphics.Drawables.Drawable Background;
        internal Android.Graphics.Color? BackgroundColor;

        public void SetBackground(Android.Graphics.Drawables.Drawable background) { Background = background; BackgroundColor = null; }

        public void SetBackgroundColor(Android.Graphics.Color color) { BackgroundColor = color; Background = null; }

        /// <summary>
        /// Calls OnLayout directly with changed always true; there is no measure pass and no
        /// comparison with the previous bounds, unlike Android.
        /// </summary>
        public void Layout(int l, int t, int r, int b) => OnLayout(true, l, t, r, b);

        protected virtual void OnLayout(bool changed, int l, int t, int r, int b) { }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Android.Content.Context context) : base(context) { }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => children[index];

        public void AddView(View child) => children.Add(child);
    }
}

namespace Android.Views.Accessibility
{
    /// <summary>Only the namespace is imported by the heads.</summary>
    public class AccessibilityManager : Java.Lang.Object { }
}

namespace Android.Text
{
    public enum JustificationMode { None = 0, InterWord = 1 }

    [Flags]
    public enum InputTypes { ClassText = 1, ClassNumber = 2, NumberFlagDecimal = 0x2000 }
}

namespace Android.Text.Method
{
    public interface IKeyListener { }

    public class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        internal string Accepted;

        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener { Accepted = accepted };
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context) : base(context) { }

        public Android.Text.JustificationMode JustificationMode { get; set; }
        public Android.Graphics.Typeface Typeface { get; set; }
        public Android.Text.InputTypes InputType { get; set; }
        public Android.Text.Method.IKeyListener KeyListener { get; set; }

        internal Android.Graphics.Color? TextColor;

        public void SetTextColor(Android.Graphics.Color color) { TextColor = color; }
    }

    public class EditText : TextView
    {
        public EditText(Android.Content.Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Android.Content.Context context) : base(context) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        string text;

        /// <summary>
        /// The context and duration are ignored; Show only records the text instead of putting a
        /// toast on the screen.
        /// </summary>
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => Phone.Record("toast: " + text);
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }

        public byte R, G, B, A;

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public class Typeface : Java.Lang.Object
    {
        /// <summary>A font of the head's assets (its Assets/ folder, embedded by Head.targets); throws for any other name, as Android does.</summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) =>
            Phone.Current.Head.GetManifestResourceInfo("Assets/" + path) != null ? new Typeface() : throw new Java.Lang.RuntimeException("Font asset not found " + path);
    }

    public class Bitmap : Java.Lang.Object { }
}

namespace Android.Graphics.Drawables
{
    public enum ShapeType { Rectangle = 0 }

    public class Drawable : Java.Lang.Object { }

    public class GradientDrawable : Drawable
    {
        internal ShapeType Shape;
        internal int StrokeWidth;
        internal Android.Graphics.Color StrokeColor;

        public void SetShape(ShapeType shape) { Shape = shape; }

        public void SetStroke(int width, Android.Graphics.Color color) { StrokeWidth = width; StrokeColor = color; }
    }

    public class Icon : Java.Lang.Object
    {
        public static Icon CreateWithResource(Android.Content.Context context, int resId) => new Icon();
    }
}

namespace Android.Webkit
{
    public class WebView : Android.Views.ViewGroup
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        WebViewClient client;

        public WebView(Android.Content.Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>The address last loaded (after redirects).</summary>
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client) { this.client = client; }

        public void LoadUrl(string url) => LoadUrl(url, null);

        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) =>
            Load(new HttpRequestMessage(HttpMethod.Get, url), additionalHttpHeaders);

        public void PostUrl(string url, byte[] postData) =>
            Load(new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) }, null);

        public void RemoveJavascriptInterface(string name) { }

        /// <summary>Loads on a worker; the client hears of start, HTTP error and finish on the main thread.</summary>
        async void Load(HttpRequestMessage request, IDictionary<string, string> headers)
        {
            var phone = Phone.Current;
            string url = request.RequestUri.ToString(), final = url;
            Url = url;
            Phone.Record($"web: {request.Method} {url}");
            phone.Post(() => client?.OnPageStarted(this, url, null));
            int status = 0;
            // Only absolute http and https addresses are fetched. Any other address just reports
            // started and then finished, with no status.
            if (request.RequestUri.IsAbsoluteUri && request.RequestUri.Scheme.StartsWith("http"))
            {
                if (request.Content != null)
                    request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                foreach (var h in headers ?? new Dictionary<string, string>())
                    request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                // A failed request or a timeout leaves status at 0, so the client gets no error
                // call and the page still reports finished. Android would report the failure
                // through the client's error callback, which this stub never calls.
                try
                {
                    using var response = await http.SendAsync(request).ConfigureAwait(false);
                    status = (int)response.StatusCode;
                    final = response.RequestMessage?.RequestUri?.ToString() ?? url;
                }
                catch (Exception) { }
            }
            phone.Post(() =>
            {
                if (status >= 400)
                    client?.OnReceivedHttpError(this, new WebResourceRequest(url), new WebResourceResponse(status));
                if (final != url)
                {
                    Url = final;
                    client?.OnPageStarted(this, final, null);
                }
                client?.OnPageFinished(this, final);
            });
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public enum RenderPriority { Normal = 0, High = 1, Low = 2 }

        public bool JavaScriptEnabled { get; set; }

        public void SetRenderPriority(RenderPriority priority) { }

        public void SetEnableSmoothTransition(bool enable) { }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }

        public virtual void OnPageFinished(WebView view, string url) { }

        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url) { Url = Android.Net.Uri.Parse(url); }

        public Android.Net.Uri Url { get; }
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(int statusCode) { StatusCode = statusCode; }

        public int StatusCode { get; }
    }

    public class CookieManager : Java.Lang.Object
    {
        public static CookieManager Instance { get; } = new CookieManager();

        /// <summary>
        /// Empty here, whereas Android removes every stored cookie.
        /// </summary>
        public void RemoveAllCookie() { }
    }

    public class MimeTypeMap : Java.Lang.Object
    {
        static readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["pdf"] = "application/pdf", ["txt"] = "text/plain", ["html"] = "text/html", ["csv"] = "text/csv",
            ["png"] = "image/png", ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["gif"] = "image/gif",
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        /// <summary>
        /// Knows only the eight extensions listed above, whereas Android's map covers many more. An
        /// unknown extension gives null, as on Android.
        /// </summary>
        public string GetMimeTypeFromExtension(string extension) => types.TryGetValue(extension, out var t) ? t : null;
    }
}
