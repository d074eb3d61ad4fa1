/*
 * Watches the payment web view's navigations and closes the page once a URL contains "success",
 * "cancel" or "error", showing a localized alert first; the success path also removes the page
 * beneath it, and the dismissing flag makes later navigations no-ops.
 */
using KiltaMobiili.Language;
using System;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    public class PaymentWebView : WebViewPage
    {
        /// <summary>
        /// Set before any await, so further Navigating events fired during dismissal are ignored.
        /// </summary>
        bool dismissing = false;
        public PaymentWebView(string title, string uri) : base(title, uri, false)
        {
            getWebViewObject().Navigating += WebView_Navigating;
        }

        public PaymentWebView(string title, string uri, string htmlContent) : base(title, uri, htmlContent)
        {
            getWebViewObject().Navigating += WebView_Navigating;
        }

        async void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            if (dismissing) 
				return;

            if (e.Url.Contains("success"))
            {
                dismissing = true;
				DisplayAlert(LanguageManager.Messages.JasenmaksuFeedbackSuccessTitle, LanguageManager.Messages.JasenmaksuFeedbackSuccessMessage, LanguageManager.Labels.Ok);
                // With stack [A, B, this], index Count-2 is B; removing it means PopAsync lands on
                // A.
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                await Navigation.PopAsync();
            }
            else if (e.Url.Contains("cancel") || e.Url.Contains("error"))
            {
                dismissing = true;
				DisplayAlert(LanguageManager.Messages.JasenmaksuFeedbackCancelTitle, LanguageManager.Messages.JasenmaksuFeedbackCancelMessage, LanguageManager.Labels.Ok);
                await Navigation.PopAsync();
            }
        }
    }
}
