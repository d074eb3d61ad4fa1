/*
 * Shows a login page bound to a view model built from the base page's authentication manager and
 * network helper; each time the page appears it tries token login, then stored-credential login,
 * and only then enables the button, whose click runs credential login.
 */
using System;
using Evdanor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evdanor.Views.AdvancedLogin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginKirjautuminenEvdanor : KiltaMobiili.BasePages.BaseContentPage
    {
        private readonly LoginKirjautuminenViewModelEvdanor _viewModel;

        public LoginKirjautuminenEvdanor() : base("Kirjautuminen")
        {
            InitializeComponent();
            _viewModel = new LoginKirjautuminenViewModelEvdanor(KiltaAuthenticationManager, NetworkHelper);
            BindingContext = _viewModel;
            NavigationPage.SetHasNavigationBar(this, false);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (_viewModel.HasRenewToken())
            {
                await _viewModel.LoginDirectlyByLoadingTaho();
            }

            // Checked even after a token login, so both attempts can run in turn.
            if (_viewModel.HasOldCredentials())
            {
                await _viewModel.LoginDirectlyByUsingOldCredentials();
            }
            // Enabled only after both awaited attempts finish or are skipped.
            _viewModel.IsButtonEnabled = true;
        }

        private async void Handle_Login_ClickedAsync(object sender, EventArgs e)
        {           
            await _viewModel.LoginWithCredentials();
        }
    }
}
