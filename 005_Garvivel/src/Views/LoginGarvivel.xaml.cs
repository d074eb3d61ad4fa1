/*
 * Login page that collects member number, surname and birth date and checks them through a
 * ValidationManager. Authentication is delegated to LoginGarvivelViewModel, which receives this
 * page as its IValidationService so it can call Validate. On success, the page pushes the front
 * page from the settings' page manager. This happens either on appearing, when an existing
 * authentication is found, or after a button login.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.AppComponents.Validation;
using KiltaMobiili.Asetukset;
using Garvivel.ViewModels;
using System;
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using Xamarin.Forms;

namespace Garvivel.Views
{
	public partial class LoginGarvivel : BaseContentPage, IValidationService
    {
        private readonly LoginGarvivelViewModel _viewModel;

        /// <summary>
        /// Filled by LuoValidaattorit from the constructor. Validate runs every validator
        /// registered here.
        /// </summary>
        private readonly ValidationManager _validationManager = new ValidationManager();

        public LoginGarvivel()
        {
            InitializeComponent();
            _viewModel = new LoginGarvivelViewModel(KiltaAuthenticationManager, NetworkHelper, this);
            BindingContext = _viewModel;

            AlustaTiedot();
        }

        private void AlustaTiedot()
        {
            // Starts the birth date picker at 1 January 1970 rather than the picker's default
            // date.
            dtpSyntymaaika.Date = new DateTime(1970, 1, 1);
            LuoValidaattorit();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            
            if (await _viewModel.CheckAuthentication())
            {
                await Navigation.PushAsync(Asetukset.PageManager.GetFrontPage());
            }
            // The button is enabled only after the authentication check has finished, whether or
            // not navigation happened.
            btnLogin.IsEnabled = true;
        }

        private async void BtnLogin_OnClicked(object sender, EventArgs e)
        {
            if (await _viewModel.LoginWithDetails())
            {
                await Navigation.PushAsync(Asetukset.PageManager.GetFrontPage());
            }
        }

        /// <summary>
        /// Tarkistaa onko tn/ps tiedot oikein
        /// </summary>
        public bool Validate()
        {
            return _validationManager.Validate();
        }

        /// <summary>
        /// Registers required-field checks for member number, surname and birth date, labelled with
        /// the shared language texts used in validation messages.
        /// </summary>
        private void LuoValidaattorit()
        {
            _validationManager.AddFieldValidator(ValidatorBuilder.GetRequiredEntryValidator(txtJasennumero, LanguageManager.Labels.Jasennumero, true));
            _validationManager.AddFieldValidator(ValidatorBuilder.GetRequiredEntryValidator(txtSukunimi, LanguageManager.Labels.Sukunimi, true));
            _validationManager.AddFieldValidator(ValidatorBuilder.GetRequiredDatePickerValidator(dtpSyntymaaika, LanguageManager.Labels.Syntymaaika));
        }
    }
}
