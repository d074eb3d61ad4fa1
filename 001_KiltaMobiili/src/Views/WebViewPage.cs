using KiltaMobiili.BasePages;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands: shows the address or HTML in a plain WebView.
    public class WebViewPage : BaseContentPage
    {
        private readonly WebView webView = new WebView();

        public WebViewPage(string title, string uri, bool showNavigationButtons, bool showBusyIndicator = true)
        {
            Title = title;
            webView.Source = uri;
            Content = webView;
        }

        public WebViewPage(string title, string uri, string htmlContent)
        {
            Title = title;
            webView.Source = new HtmlWebViewSource { Html = htmlContent };
            Content = webView;
        }

        protected WebView getWebViewObject()
        {
            return webView;
        }
    }
}
