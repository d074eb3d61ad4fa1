/*
 * A web view that holds a target URL and POST parameters and raises its own Navigating and
 * Navigated events. These events fire only when OnNavigating or OnNavigated is called with a URL,
 * and the payment page subscribes to both.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class PaymentWebView : WebView
    {
        /// <summary>
        /// The class only stores Url and PostParams, and the page assigns them after construction.
        /// </summary>
        public string Url { get; set; }

        public Dictionary<string, string> PostParams { get; set; }

        public event EventHandler<WebNavigatingEventArgs> Navigating;
        public event EventHandler<WebNavigatingEventArgs> Navigated;

        public PaymentWebView()
        {
        }

        /// <summary>
        /// Raises the event only when a handler is attached, passing the current Source together
        /// with the given URL.
        /// </summary>
        public void OnNavigating(string url)
        {
            if (Navigating != null)
                Navigating(this, new WebNavigatingEventArgs(WebNavigationEvent.NewPage, Source, url));
        }

        public void OnNavigated(string url)
        {
            if (Navigated != null)
                Navigated(this, new WebNavigatingEventArgs(WebNavigationEvent.NewPage, Source, url));
        }
    }
}
