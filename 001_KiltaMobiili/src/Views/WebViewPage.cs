/*
 * Shows an in-app browser page for either a URL or a ready HTML string, with an optional
 * back/forward bar and a busy overlay. Both public constructors chain into the private one, which
 * builds every control and makes the view model the binding context before their own bodies set
 * the web view's source. The overlay and spinner follow the view model's IsBusy. The web view's
 * Navigated event clears IsBusy and refreshes which history buttons are enabled.
 */
using System;
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Sovelluksen sisäinen selain (maksu- ja sisältösivut): näyttää osoitteen tai HTML-sisällön,
    /// latauksen ajan latauskuvakkeen ja halutessa selaushistorian edellinen/seuraava-painikkeet.
    /// </summary>
    public class WebViewPage : BaseContentPage
    {
        /// <summary>
        /// Binding context for the whole page; its IsBusy drives the overlay and spinner, and
        /// WebView_Navigated sets it false.
        /// </summary>
        private readonly WebViewPageViewModel _model;
        private readonly WebView webViewObject;
        private readonly StackLayout navigationButtons;
        private readonly Button backButton;
        private readonly Button forwardButton;
        private readonly Grid activityOverlay;
        private readonly ActivityIndicator activityIndicator;

        /// <summary>
        /// Avaa osoitteen.
        /// </summary>
        public WebViewPage(string title, string uri, bool showNavigationButtons, bool showBusyIndicator = true)
            : this(new WebViewPageViewModel(title, uri), showNavigationButtons, showBusyIndicator)
        {
            // The chained private constructor has already created webViewObject, so the source can
            // be set here; a null uri leaves the source unset.
            if (uri != null)
            {
                webViewObject.Source = uri;
            }
        }

        /// <summary>
        /// Näyttää valmiin HTML-sisällön; latauskuvaketta ei näytetä, koska sisältö on jo käsillä.
        /// </summary>
        public WebViewPage(string title, string uri, string htmlContent)
            : this(new WebViewPageViewModel(title, uri), false, false)
        {
            webViewObject.Source = new HtmlWebViewSource { Html = htmlContent };
        }

        private WebViewPage(WebViewPageViewModel model, bool showNavigationButtons, bool showBusyIndicator)
        {
            _model = model;
            BindingContext = _model;
            Title = _model.Title;
            // Latauskuvake poistuu ensimmäisen valmistuneen latauksen jälkeen.
            _model.IsBusy = showBusyIndicator;

            webViewObject = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Attached here, before either public constructor sets a source, so the first load
            // already raises this handler.
            webViewObject.Navigated += WebView_Navigated;

            // Both history buttons start disabled; WebView_Navigated enables each from CanGoBack
            // and CanGoForward after every navigation. StartAndExpand takes the spare width of the
            // horizontal row, which pushes the forward button to the right end.
            backButton = new Button
            {
                BackgroundColor = Color.FromHex("#F6F6F6"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                IsEnabled = false,
                Text = "< " + LanguageManager.Labels.BackButton,
                TextColor = Color.FromHex("#007AFF")
            };
            backButton.Clicked += backClicked;

            forwardButton = new Button
            {
                BackgroundColor = Color.FromHex("#F6F6F6"),
                HorizontalOptions = LayoutOptions.End,
                IsEnabled = false,
                Text = LanguageManager.Labels.ForwardButton + " >",
                TextColor = Color.FromHex("#007AFF")
            };
            forwardButton.Clicked += forwardClicked;

            // Hidden when showNavigationButtons is false, but the buttons still exist and the
            // Navigated handler still updates them.
            navigationButtons = new StackLayout
            {
                Padding = new Thickness(10, 10),
                BackgroundColor = Color.FromHex("#F6F6F6"),
                Orientation = StackOrientation.Horizontal,
                IsVisible = showNavigationButtons,
                Children = { backButton, forwardButton }
            };

            activityOverlay = new Grid
            {
                BackgroundColor = Color.FromHex("#99000000"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // With no Source given, the path resolves against the inherited binding context, the
            // view model, so the overlay shows exactly while IsBusy is true.
            activityOverlay.SetBinding(IsVisibleProperty, "IsBusy");

            activityIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.Center };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            activityIndicator.SetBinding(IsVisibleProperty, "IsBusy");
            activityIndicator.SetBinding(ActivityIndicator.ColorProperty, "Asetukset.Tyyli.ActivityIndicatorVari");

            // All three children share the grid's single cell and later children draw on top, so
            // the overlay covers the browser and bar and the spinner sits above the overlay.
            Content = new Grid
            {
                Children =
                {
                    new StackLayout { Children = { webViewObject, navigationButtons } },
                    activityOverlay,
                    activityIndicator
                }
            };
        }

        /// <summary>
        /// Selainnäkymä, jonka siirtymiä perivät sivut seuraavat (PaymentWebView).
        /// </summary>
        protected WebView getWebViewObject()
        {
            return webViewObject;
        }

        private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            // Also runs for later navigations such as link clicks; nothing in this class sets
            // IsBusy back to true, so those show no overlay.
            _model.IsBusy = false;

            backButton.IsEnabled = webViewObject.CanGoBack;
            forwardButton.IsEnabled = webViewObject.CanGoForward;
        }

        private void backClicked(object sender, EventArgs e)
        {
            // The guard makes a click do nothing when there is no history in that direction.
            if (webViewObject.CanGoBack)
                webViewObject.GoBack();
        }

        private void forwardClicked(object sender, EventArgs e)
        {
            if (webViewObject.CanGoForward)
                webViewObject.GoForward();
        }
    }
}
