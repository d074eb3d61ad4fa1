/*
 * Opens a PaymentWebView's URL in the native web view. It sends a form-encoded POST when the
 * element has post parameters and a plain GET otherwise. Each page start and finish is reported
 * back to the element through OnNavigating and OnNavigated. The renderer keeps the current element
 * in paymentWebViewObject, which WebClient reads on each callback, so that field is set before the
 * first load begins.
 */
using KiltaMobiili.CustomControls;
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PaymentWebView), typeof(KiltaMobiili.Droid.ExportRenderers.PaymentWebViewRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    public class PaymentWebViewRenderer : WebViewRenderer
    {
        private readonly Context _context;
        public PaymentWebView paymentWebViewObject;

        public PaymentWebViewRenderer(Context context) : base(context)
        {
            _context = context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            // The client is installed only on the first attach, when there was no previous
            // element.
            if (e.OldElement == null)
            {
                this.Control.SetWebViewClient(new WebClient(this));
            }

            if (e.NewElement != null)
            {
                paymentWebViewObject = e.NewElement as PaymentWebView;

                // Parameters are form-encoded and sent as UTF-8 bytes: {amount=10, ref=a b}
                // becomes "amount=10&ref=a+b".
                if (paymentWebViewObject.PostParams != null)
                {
                    var postData = QueryString(paymentWebViewObject.PostParams);
                    var postDataBytes = System.Text.Encoding.UTF8.GetBytes(postData);

                    this.Control.PostUrl(paymentWebViewObject.Url, postDataBytes);
                } else
                {
                    this.Control.LoadUrl(paymentWebViewObject.Url);
                }
            }
        }

        string QueryString(IDictionary<string, string> dict)
        {
            var list = new List<string>();
            foreach (var item in dict)
            {
                // Keys and values are URL encoded and joined, for example {a=1, b=x&y} gives
                // "a=1&b=x%26y".
                list.Add(WebUtility.UrlEncode(item.Key) + "=" + WebUtility.UrlEncode(item.Value));
            }
            // An empty dictionary gives an empty string, which becomes an empty POST body.
            return string.Join("&", list);
        }

    }

    /// <summary>
    /// After the base Forms handling runs, forwards each page start and finish URL to the
    /// renderer's current PaymentWebView.
    /// </summary>
    internal class WebClient : FormsWebViewClient
    {
        private PaymentWebViewRenderer _renderer;

        public WebClient(PaymentWebViewRenderer renderer) : base(renderer)
        {
            // The renderer is required, since every callback reads its element.
            _renderer = renderer ?? throw new System.ArgumentNullException("renderer");
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);

            _renderer.paymentWebViewObject.OnNavigated(url);
        }

        public override void OnPageStarted(Android.Webkit.WebView view, string url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);

            _renderer.paymentWebViewObject.OnNavigating(url);
        }

    }
}
