/*
 * A page that lists membership fees and lets the user open a fee's invoice or start paying it. The
 * view model is built with the page's authentication manager and serves as the binding context.
 * Each button handler reads the clicked item from the button's CommandParameter and raises the
 * view model's busy flag around its async work. Leaving the page cancels any download still
 * running.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels.Jasenmaksut;
using KT.Utils.Mobile;
using WebUtils = KT.Utils.Mobile.WebUtils;
using Xamarin.Essentials;
using KiltaMobiili.WebApi;
using System.Net;

namespace KiltaMobiili.Views.Jasenmaksut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JasenmaksutUusi : BaseContentPage
    {
        /// <summary>
        /// The single view model instance shared by the XAML bindings and both click handlers.
        /// </summary>
        private readonly JasenmaksutUusiViewModel viewModel;

        public JasenmaksutUusi()
        {
            InitializeComponent();
            this.viewModel = new JasenmaksutUusiViewModel(this.KiltaAuthenticationManager);
            this.BindingContext = this.viewModel;
        }

        protected override void OnAppearing()
        {
            // The DataLoaded check keeps the page from reloading its data each time it reappears.
            if (!viewModel.DataLoaded)
            {
                this.viewModel.LoadData();
            }
        }

        private async void Handle_Clicked(object sender, EventArgs e)
        {
            viewModel.IsBusy = true;
            if (sender is Button button)
            {
                var jasen = button.CommandParameter as JasenmaksuViewModel;
                // On iOS the invoice URL is handed to the system launcher. Other platforms
                // download the file and then display it.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    await Launcher.OpenAsync(new Uri(WebUtils.FormatUrl(jasen.Jasenmaksu.LaskutiedostoUrl, false)));
                }
                else
                {
                    // The file is saved under "temp" as "Lasku_" plus the fee's start date in
                    // year-month-day form plus ".pdf".
                    var date = jasen.Jasenmaksu.Alkupvm.ToString("yyyy-MM-dd");
                    await FileUtility.DownloadAndView(jasen.Jasenmaksu.LaskutiedostoUrl, "temp", "Lasku_" + date + ".pdf");
                }
            }
            viewModel.IsBusy = false;
        }

        private async void Handle_Maksaminen(object sender, EventArgs e)
        {
            viewModel.IsBusy = true;
            if (sender is Button button)
            {
                var jasen = button.CommandParameter as JasenmaksuViewModel;
                // The fee's payment parameters are sent through the view model. The reply carries
                // a success flag, the content, and an HTTP status code.
                var htmlContent = await this.viewModel.GetPaymentContent(jasen.Jasenmaksu.MaksuParams);
                if (htmlContent.StatusOk)
                {
                    // Checkout receives the content as the second PaymentWebView argument.
                    // Paytrail and Nordea Connect receive null there and get the content as the
                    // third argument.
                    switch (this.Asetukset.Maksupalveluntarjoaja)
                    {
                        case PaymentProvider.none:
                            break;
                        case PaymentProvider.paytrail:
                            await this.Navigation.PushAsync(new PaymentWebView(this.Asetukset.Tekstit.PaytrailPageHeader, null, htmlContent.Result));
                            break;
                        case PaymentProvider.checkout:
                            await this.Navigation.PushAsync(new PaymentWebView(this.Asetukset.Tekstit.CheckoutPageHeader, htmlContent.Result));
                            break;
                        case PaymentProvider.nordeaConnect:
                            await this.Navigation.PushAsync(new PaymentWebView(this.Asetukset.Tekstit.NordeaConnectPageHeader, null, htmlContent.Result));
                            break;
                        default:
                            // A provider value outside these cases throws instead of silently
                            // showing nothing.
                            throw new ArgumentOutOfRangeException();
                    }
                }
                else
                {
                    // On a failed request the error is shown using the returned HTTP status code.
                    KiltaNotificator.DisplayError(htmlContent.HttpStatusCode);
                }
            }
            viewModel.IsBusy = false;
        }

        protected override void OnDisappearing()
        {
            // Stops any invoice download started by Handle_Clicked once the page is left.
            FileUtility.CancelDownload();
        }
    }
}
