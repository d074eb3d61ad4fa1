using System;

using Xamarin.Forms;
using KT.Utils.Mobile;
using WebUtils = KT.Utils.Mobile.WebUtils;
using Xamarin.Essentials;
using KiltaMobiili.AppComponents;

namespace KiltaMobiili.CustomControls
{
    /// <summary>
    /// Linkki web sivulle
    /// </summary>
    public class WebLink : ActionLink
    {
        /// <summary>
        /// NavigateUrl koodin handleri linkille
        /// </summary>
        public static readonly BindableProperty NavigateUrlProperty = BindableProperty.Create(
            "NavigateUrl", typeof(string), typeof(WebLink));

        /// <summary>
        /// Controlin luonti
        /// </summary>
        public WebLink()
        {
            // The Style is applied only when the application resource under this key is a Style.
            LinkClicked += WebLink_LinkClicked;
            var controlStyle = Application.Current.Resources["KiltaMobiili.CustomControls.WebLink"] as Style;
            if (controlStyle != null)
                this.Style = controlStyle;
        }

        /// <summary>
        /// Kohdesivu
        /// </summary>
        public string NavigateUrl
        {
            // When no NavigateUrl is set, the link text is used as the URL.
            get { return (string)GetValue(NavigateUrlProperty) ?? this.Text; }
            set { SetValue(NavigateUrlProperty, value); }
        }


        /// <summary>
        /// Avataanko iOS alusta sovelluksen selaimella (ns. in-app browser), vai iOS:n omalla selaimella. Oletus: false
        /// </summary>
        public bool IsiOSPlatformBrowser { get; set; }


        /// <summary>
        /// Web linkkiä on painettu tai klikattu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebLink_LinkClicked(object sender, EventArgs e)
        {
            // In-app browsing applies only on iOS; other platforms, and the false case, open the
            // formatted URL through Launcher.
            if (IsiOSPlatformBrowser)
            {
                if(Device.RuntimePlatform == Device.iOS)
                {
                    // This path passes NavigateUrl as it is, without WebUtils.FormatUrl.
                    var url = ((WebLink)sender).NavigateUrl;

                    var nativeBrowser = DependencyService.Get<INativeBrowserLauncher>();
                    // If no INativeBrowserLauncher implementation is registered, the click does
                    // nothing.
                    nativeBrowser?.Launch(url, true);
                }
                else
                    Launcher.OpenAsync(new Uri(WebUtils.FormatUrl((sender as WebLink).NavigateUrl, false)));
            } else { 
            Launcher.OpenAsync(new Uri(WebUtils.FormatUrl((sender as WebLink).NavigateUrl, false)));
            }
        }
    }
}
