/*
 * Shows the conversation for one contact request, binding the page to a conversation view model
 * built from that request and titling it with the request's subject. Data loads on appearing only
 * while the view model's DataLoaded flag is false. The button clears that flag, then opens the
 * conversation in the system browser, so the next appearance reloads it.
 */
using System;
using KiltaMobiili.AppComponents;
using Evdanor.Language;
using Evdanor.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evdanor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class YhteydenottoKeskustelu
    {
        private readonly YhteydenottoKeskusteluViewModel _viewModel;
        private readonly YhteydenottoViewModel _yhteydenottoViewModel;

        public YhteydenottoKeskustelu(YhteydenottoViewModel yhteydenotto)
        {
            InitializeComponent();
            _yhteydenottoViewModel = yhteydenotto;
            _viewModel = new YhteydenottoKeskusteluViewModel(yhteydenotto, KiltaAuthenticationManager);

            BindingContext = _viewModel;
            Title = yhteydenotto.Aihe;
        }

        protected override void OnAppearing()
        {
            // Skipping the load when data is present avoids refetching each time the page
            // reappears.
            if (!_viewModel.DataLoaded)
            {
                _viewModel.LoadData();
            }
        }

        private async void Button_OnClicked(object sender, EventArgs e)
        {
            _viewModel.DataLoaded = false;
            // The URL template receives the request id, its subject enum as an integer, and the
            // current authentication token, in that order.
            await Browser.OpenAsync(new Uri(WebUtils.FormatUrl(string.Format(LanguageManagerEvdanor.CustomContent.YhteydenottoKeskusteluUrl, _yhteydenottoViewModel.Id, (int)_yhteydenottoViewModel.YhteydenottoAsia, KiltaAuthenticationManager.AuthenticationToken), true)), BrowserLaunchMode.SystemPreferred);
        }

    }
}
