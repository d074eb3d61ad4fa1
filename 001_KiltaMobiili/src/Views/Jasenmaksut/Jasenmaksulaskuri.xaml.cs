using System;
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Validation;
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels.Jasenmaksut;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views.Jasenmaksut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Jasenmaksulaskuri : BaseContentPage
    {
        private readonly JasenmaksulaskuriViewModel _viewModel;
        private readonly ValidationManager _validationManager = new ValidationManager();

        public Jasenmaksulaskuri()
        {
            _viewModel = new JasenmaksulaskuriViewModel(
                this.KiltaAuthenticationManager,
                NetworkHelper.IsConnectionAvailable());
            BindingContext = _viewModel;
            InitializeComponent();
            AlustaSivu();
        }

        private void AlustaSivu()
        {
            LuoValidaattorit();
        }


        private void LuoValidaattorit()
        {
            _validationManager.AddFieldValidator(ValidatorBuilder
                .GetRequiredEntryValidator(txtPalkkatieto, LanguageManager.Messages.Palkkatieto, true, "{0} on pakollinen tieto."));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if(!_viewModel.DataLoaded)
            {
                _viewModel.LoadData();
            }
        }

        private async void btnLaske_Clicked(object sender, EventArgs e)
        {
            if (!_validationManager.Validate())
            {
                lblVirheHaussa.IsVisible = true;
                lblVirheHaussa.Text = LanguageManager.Messages.VirheAnnaPalkkatieto;
                return;
            }

            var startYear = dtpAlkupvm.Date.Year;
            var endYear = dtpLoppupvm.Date.Year;

            // Tarkistetaan, että aikaväli on samalta vuodelta
            if (startYear != endYear)
            {
                lblVirheHaussa.IsVisible = true;
                lblVirheHaussa.Text = LanguageManager.Messages.VirheAikavaliSamanaVuonna;
                return;
            }

            if (dtpAlkupvm.Date > dtpLoppupvm.Date)
            {
                lblVirheHaussa.IsVisible = true;
                lblVirheHaussa.Text = LanguageManager.Messages.VirheAlkuJaLoppuPvmArvoissa;
                return;
            }

            var calculationSucceeded = await _viewModel.CalculateMembershipFee(
                txtPalkkatieto.Text, 
                dtpAlkupvm.Date, 
                dtpLoppupvm.Date);

            if (!calculationSucceeded)
            {
                lblVirheHaussa.IsVisible = true;
                lblVirheHaussa.Text = string.Format(LanguageManager.Messages.VirheEiHinnastoa, 
                    dtpLoppupvm.Date.Year.ToString());
                return;
            }

            lblVirheHaussa.IsVisible = false;
        }

        public async void MaksuviiteTapped(object sender, System.EventArgs ea)
        {
            var clipboardService = DependencyService.Get<IClipboardService>();
            clipboardService.CopyToClipboard(_viewModel.Maksuviite);
            await this.DisplayAlert("", LanguageManager.Messages.KopioituLeikepoydalle, LanguageManager.Labels.Ok);
        }

        public async void VirtuaaliviivakoodiTapped(object sender, System.EventArgs ea)
        {
            var clipboardService = DependencyService.Get<IClipboardService>();
            clipboardService.CopyToClipboard(_viewModel.Virtuaaliviivakoodi);
            await this.DisplayAlert("", LanguageManager.Messages.KopioituLeikepoydalle, LanguageManager.Labels.Ok);
        }

        public async void TilinumeroTapped(object sender, System.EventArgs ea)
        {
            var clipboardService = DependencyService.Get<IClipboardService>();
            clipboardService.CopyToClipboard(_viewModel.Tilinumero);
            await this.DisplayAlert("", LanguageManager.Messages.KopioituLeikepoydalle, LanguageManager.Labels.Ok);
        }

        public async void SummaTapped(object sender, System.EventArgs ea)
        {
            var clipboardService = DependencyService.Get<IClipboardService>();
            clipboardService.CopyToClipboard(_viewModel.Jasenmaksu);
            await this.DisplayAlert("", LanguageManager.Messages.KopioituLeikepoydalle, LanguageManager.Labels.Ok);

        }

        public async void MaksaTapped(object sender, System.EventArgs ea)
        {
            _viewModel.IsBusy = true;

            var paymentContentResponse = await _viewModel.GetPaymentContent();

            if (paymentContentResponse.StatusOk)
            {
                if (Asetukset.Maksupalveluntarjoaja == PaymentProvider.paytrail)
                {
                    await Navigation.PushAsync(
                        new PaymentWebView(Asetukset.Tekstit.PaytrailPageHeader, paymentContent: paymentContentResponse.Result));
                }
                else if (Asetukset.Maksupalveluntarjoaja == PaymentProvider.checkout)
                {
                    await Navigation.PushAsync(
                        new PaymentWebView(Asetukset.Tekstit.CheckoutPageHeader, paymentContentResponse.Result));
                }
                else if (Asetukset.Maksupalveluntarjoaja == PaymentProvider.nordeaConnect)
                {
                    await Navigation.PushAsync(
                        new PaymentWebView(Asetukset.Tekstit.NordeaConnectPageHeader, paymentContent: paymentContentResponse.Result));
                }
            }
            else
            {
                KiltaNotificator.DisplayError(paymentContentResponse.HttpStatusCode);
            }

            _viewModel.IsBusy = false;
        }
    }
}
