using KT.Utils.Mobile;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using KiltaMobiili.ViewModels.Jasenmaksut;
using KiltaMobiili.BasePages;
using KiltaMobiili.WebApi;

namespace KiltaMobiili.Views.Jasenmaksut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JasenmaksutAmmattiliitto : BaseContentPage
    {
        private readonly JasenmaksutUusiViewModel viewModel;
        public JasenmaksutAmmattiliitto()
        {
            InitializeComponent();
            viewModel = new JasenmaksutUusiViewModel(KiltaAuthenticationManager);
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            // OnAppearing also runs on return from pushed pages, so data is loaded only on first
            // show or after a link has cleared the flag.
            if(!viewModel.DataLoaded)
            {
                viewModel.LoadData();
            }
        }

        private async void Handle_SiirryLaskuriin_Clicked(object sender, EventArgs e)
        {
            // Clearing the flag makes OnAppearing reload the fees when this page shows again after
            // the pushed page is closed.
            viewModel.DataLoaded = false;
            await Navigation.PushAsync(Asetukset.PageManager.GetJasenmaksulaskuriPage());
        }
        private async void Handle_SiirryVapautuksiin_Clicked(object sender, EventArgs e)
        {
            viewModel.DataLoaded = false;
            await Navigation.PushAsync(Asetukset.PageManager.GetJasenmaksuvapautusPage());
        }


        private async void Handle_Clicked(object sender, EventArgs e)
        {
            viewModel.IsBusy = true;

            var button = sender as Button;
            var item = button.CommandParameter as JasenmaksuViewModel;

            if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
            {
                await Launcher.OpenAsync(new Uri(WebUtils.FormatUrl(item.Jasenmaksu.LaskutiedostoUrl, false)));
            }
            else
            {
                // The PDF is named after the fee's start date, as in Lasku_yyyy-MM-dd.pdf.
                var date = item.Jasenmaksu.Alkupvm.ToString("yyyy-MM-dd");
                await FileUtility.DownloadAndView(item.Jasenmaksu.LaskutiedostoUrl, "temp", "Lasku_" + date + ".pdf");
            }
            viewModel.IsBusy = false;
        }
    }
}
