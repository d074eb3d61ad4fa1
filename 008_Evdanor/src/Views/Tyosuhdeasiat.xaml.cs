/*
 * Binds this page to a view model that loads its data when the page appears, and opens the system
 * browser at an address built from a content setting and the current authentication token.
 */
namespace Evdanor.Views {
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class Tyosuhdeasiat : global::KiltaMobiili.BasePages.BaseContentPage {
		
		private readonly global::Evdanor.ViewModels.TyosuhdeasiatViewModel _viewModel;
		
		public Tyosuhdeasiat() {
			this.InitializeComponent();
			_viewModel = new global::Evdanor.ViewModels.TyosuhdeasiatViewModel(KiltaAuthenticationManager);
			this.BindingContext = _viewModel;
		}

		protected override void OnAppearing() {
			// Data loads only while the view model reports it as not yet loaded.
			if(!_viewModel.DataLoaded) 
				_viewModel.LoadData();
		}
		
		private async void Button_OnClicked(object sender, System.EventArgs e) {
			{
				// Clearing the flag before leaving makes the next OnAppearing reload the data when
				// the user returns from the browser.
				_viewModel.DataLoaded = false;
				// The token is inserted into the URL template with string.Format.
				await Xamarin.Essentials.Browser.OpenAsync(new System.Uri(KiltaMobiili.AppComponents.WebUtils.FormatUrl(string.Format(global::Evdanor.Language.LanguageManagerEvdanor.CustomContent.UusiTyosuhdeasiaUrl, this.KiltaAuthenticationManager.AuthenticationToken), true)), Xamarin.Essentials.BrowserLaunchMode.SystemPreferred);
			}
		}
	}
}
