using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Sivu, jolle HybridWebView siirtyy, kun sivun lataus epäonnistuu.
    /// </summary>
    public class HybridWebViewError : BaseContentPage
    {
        public HybridWebViewError()
        {
            Content = new Label { Margin = new Thickness(10, 25, 10, 10), HorizontalTextAlignment = TextAlignment.Center, Text = LanguageManager.Messages.TapahtuiTuntematonVirhe };
        }
    }
}
