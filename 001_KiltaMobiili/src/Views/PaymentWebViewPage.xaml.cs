/*
 * Shows a payment page in the custom web view and watches its navigation for return addresses. A
 * URL containing "ktsuccess" shows a success alert, removes the page beneath from the navigation
 * stack and pops this page. A URL containing "ktcancel" or "kterror" shows a cancel alert and pops
 * only this page. Both navigation events go through the same check, and the dismissing flag stops
 * further handling once a return address has been seen. The busy indicator stays on until a page
 * finishes loading.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using KiltaMobiili.BasePages;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentWebViewPage : BaseContentPage
    {
        private readonly WebViewPageViewModel _model;
        /// <summary>
        /// Becomes true once a return address is seen, so later events cannot pop again.
        /// </summary>
        private bool dismissing = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model"></param>
        public PaymentWebViewPage(WebViewPageViewModel model, bool showNavigationButtons, bool showBusyIndicator = true)
        {
            _model = model;
            BindingContext = _model;

            Title = _model.Title;
            _model.IsBusy = showBusyIndicator;

            InitializeComponent();

            // webViewObject exists only after InitializeComponent has built the page, so the
            // handlers are attached afterwards.
            webViewObject.Navigated += WebView_Navigated;
            webViewObject.Navigating += WebView_Navigating;
            initializeButtons(showNavigationButtons);
        }

        public  PaymentWebViewPage(string title, string uri, Dictionary<string, string> postParams = null, string htmlContent = null, bool showNavigationButtons = false, bool showBusyIndicator = true) :
            this(new WebViewPageViewModel(title, uri), showNavigationButtons, showBusyIndicator)
        {
            webViewObject.Url = uri;
            webViewObject.PostParams = postParams;
        }

        /// <summary>
        /// Shows the given HTML directly instead of loading a URL.
        /// </summary>
        public PaymentWebViewPage(string title, string uri, string htmlContent, bool showNavigationButtons = false, bool showBusyIndicator = true) :
            this(new WebViewPageViewModel(title, uri), showNavigationButtons, showBusyIndicator)
        {
            webViewObject.Source = new HtmlWebViewSource() { Html = htmlContent };
        }

        private void initializeButtons(bool showNavigationButtons)
        {
            navigationButtons.IsVisible = showNavigationButtons;
            backButton.Text = "< " + LanguageManager.Labels.BackButton;
            forwardButton.Text = LanguageManager.Labels.ForwardButton + " >";
        }

        async void WebView_Navigated(object sender, WebNavigatingEventArgs e)
        {
            // Cleared on every completed load, even while dismissing, so the indicator cannot stay
            // on.
            _model.IsBusy = false;

            backButton.IsEnabled = webViewObject.CanGoBack;
            forwardButton.IsEnabled = webViewObject.CanGoForward;

            //if popping does not clear it
            if (dismissing)
                return;

            await processNavigationEventAsync(sender, e);
        }

        async void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            //if popping does not clear it
            if (dismissing)
                return;

            await processNavigationEventAsync(sender, e);
        }

        async Task processNavigationEventAsync(object sender, WebNavigatingEventArgs e)
        {
            // The query is cut off, so "pay/ktsuccess?id=5" is stored as "pay/ktsuccess".
            var eventInfo = new Dictionary<string, string>
            {
                { "URL", e.Url.Split('?')[0] },
                { "TahoId", KiltaAuthenticationManager.UserData.TahoId.ToString() }
            };

            // The marker is matched anywhere in the full URL, query included.
            if (e.Url.Contains("ktsuccess"))
            {
                // Set before any await, so events arriving while the alert and pop are pending
                // return early.
                dismissing = true;

                // A return address without '?' has no parameters.
                eventInfo.Add("URL params", e.Url.Contains("?") ? e.Url.Split('?')[1] : string.Empty);

                // The alert task is discarded, so popping goes ahead without waiting for the user
                // to close it.
                _ = DisplayAlert(LanguageManager.Messages.JasenmaksuFeedbackSuccessTitle,
                LanguageManager.Messages.JasenmaksuFeedbackSuccessMessage, LanguageManager.Labels.Ok);

                //poistetaan edellinen sivu ja popataan tämä jotta ei jäädä odottamaan maksua ja castaamaan uutta ilmoitusta
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                // With the page below removed, a stack of Home, form and this page becomes just
                // Home.
                await Navigation.PopAsync();
            }
            else if (e.Url.Contains("ktcancel") || e.Url.Contains("kterror"))
            {
                dismissing = true;

                eventInfo.Add("URL params", e.Url.Contains("?") ? e.Url.Split('?')[1] : string.Empty);

                _ = DisplayAlert(LanguageManager.Messages.JasenmaksuFeedbackCancelTitle,
                    LanguageManager.Messages.JasenmaksuFeedbackCancelMessage, LanguageManager.Labels.Ok);

                // Only this page is popped, so the user goes back to the page before it.
                await Navigation.PopAsync();
            }
        }

        /// <summary>
        /// The guard makes a click with no history do nothing.
        /// </summary>
        protected void backClicked(object sender, EventArgs e)
        {
            if (webViewObject.CanGoBack)
                webViewObject.GoBack();
        }

        protected void forwardClicked(object sender, EventArgs e)
        {
            if (webViewObject.CanGoForward)
                webViewObject.GoForward();
        }
    }
}
