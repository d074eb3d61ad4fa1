/*
 * The page binds to its view model and loads data when it first appears. Its button marks that
 * data stale and opens a URL containing the authentication token in the system browser.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BasePages;
using Evdanor.Language;
using System;
using Evdanor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evdanor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Jasenasiat : BaseContentPage
    {
        private readonly JasenasiatViewModel _viewModel;

        public Jasenasiat()
        {
            InitializeComponent();
            _viewModel = new JasenasiatViewModel(KiltaAuthenticationManager);
            BindingContext = _viewModel;
        }

        protected override void OnAppearing()
        {
            // Later appearances keep the loaded data unless DataLoaded was cleared.
            if (!_viewModel.DataLoaded)
            {
                _viewModel.LoadData();
            }
        }

        private async void Button_OnClicked(System.Object sender, System.EventArgs e)
        {
            // DataLoaded is cleared before the browser opens, so the next OnAppearing reloads the
            // data.
            _viewModel.DataLoaded = false;
            string content = string.Format(LanguageManagerEvdanor.CustomContent.UusiJasenasiaUrl, KiltaAuthenticationManager.AuthenticationToken);
            await Xamarin.Essentials.Browser.OpenAsync(new Uri(WebUtils.FormatUrl(content, true)), Xamarin.Essentials.BrowserLaunchMode.SystemPreferred);
        }
    }
}
