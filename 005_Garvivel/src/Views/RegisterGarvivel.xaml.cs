/*
 * Shows the registration form and is also the IValidationService its view model uses. The
 * constructor creates RekisteroityminenViewModel with the given user and this page, binds it, and
 * registers required-field validators for the four text entries and the role picker. When the view
 * model's command calls Validate, every registered validator runs through the shared
 * ValidationManager. Each appearance asks the view model to load roles.
 */
using Garvivel.BLL;
using Garvivel.ViewModels;
using System;
using KiltaMobiili.AppComponents;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Garvivel.Views
{
    public partial class RegisterGarvivel : KiltaMobiili.BasePages.BaseContentPage, KiltaMobiili.AppComponents.IValidationService
    {
        private readonly RekisteroityminenViewModel _viewModel;
        /// <summary>
        /// One manager holds all five field validators, and Validate reports their combined result.
        /// </summary>
        private readonly KiltaMobiili.AppComponents.Validation.ValidationManager _validationManager = new KiltaMobiili.AppComponents.Validation.ValidationManager();

        public RegisterGarvivel(MobiilikorttiKayttaja kayttaja)
        {
            InitializeComponent();
            // The page passes itself as the validation service, so the view model's
            // RegisterCommand validates the controls on this page.
            _viewModel = new RekisteroityminenViewModel(kayttaja, this);
            BindingContext = _viewModel;

            // Validators are built after InitializeComponent, because they refer to txtEtunimi and
            // the other named controls that it creates.
            LuoValidaattorit();
        }

        #region Overrides
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearance, but LataaTiedot returns early after one successful
            // load, so coming back to the page does not fetch the roles again.
            await _viewModel.LataaTiedot();
        }
        #endregion

        #region Validaattorit
        private void LuoValidaattorit()
        {
            // The four entry validators share the same arguments apart from the control and its
            // label. The picker validator has no custom message.
            _validationManager.AddFieldValidator(
                KiltaMobiili.AppComponents.Validation.ValidatorBuilder.GetRequiredEntryValidator(txtEtunimi, KiltaMobiili.Language.LanguageManager.Labels.Etunimi, 
                true, "{0} on pakollinen tieto."));
            _validationManager.AddFieldValidator(
                KiltaMobiili.AppComponents.Validation.ValidatorBuilder.GetRequiredEntryValidator(txtSukunimi, KiltaMobiili.Language.LanguageManager.Labels.Sukunimi, 
                true, "{0} on pakollinen tieto."));
            _validationManager.AddFieldValidator(
                KiltaMobiili.AppComponents.Validation.ValidatorBuilder.GetRequiredEntryValidator(txtPuhelin, KiltaMobiili.Language.LanguageManager.Labels.Puhelin, 
                true, "{0} on pakollinen tieto."));
            _validationManager.AddFieldValidator(
                KiltaMobiili.AppComponents.Validation.ValidatorBuilder.GetRequiredEntryValidator(txtEmail, KiltaMobiili.Language.LanguageManager.Labels.Email, 
                true, "{0} on pakollinen tieto."));
            _validationManager.AddFieldValidator(
                KiltaMobiili.AppComponents.Validation.ValidatorBuilder.GetRequiredPickerValidator(pckRooli, Language.LanguageManagerGarvivel.CustomContent.Rooli));
        }

        /// <summary>
        /// This is called from the view model, not from the page itself.
        /// </summary>
        public bool Validate()
        {
            return  _validationManager.Validate();
        }

        #endregion
    }
}
