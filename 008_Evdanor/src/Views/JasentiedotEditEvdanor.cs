/*
 * Adds a "TehtavaEmail" entry to the member edit page and keeps it in step with the additional
 * fields (Lisakentat). AsetaExtraContent creates the entry, so it must run before OnAppearing or
 * LuoValidaattorit use tehtavaEmailEntry. The entry is filled from viewModel on appearing and
 * written back into editViewModel by AsetaLisakenttienData.
 */
using System.Collections.Generic;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;
using KiltaMobiili.CustomControls;
using KiltaMobiili.AppComponents.Validation;
using Evdanor.Language;
using KiltaMobiili.BLL;

namespace Evdanor.Views
{
    public class JasentiedotEditEvdanor : KiltaMobiili.Views.JasentiedotEdit
    {
		private Xamarin.Forms.Entry tehtavaEmailEntry;

        public JasentiedotEditEvdanor(TahoViewModel viewModel) : base(viewModel)
        {
		}
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A null field list is treated as empty; with no "TehtavaEmail" item, Find yields null
            // and the entry is left blank.
            var lisakentatTemp = new List<FieldValue>(viewModel.Lisakentat ?? new List<FieldValue>());
            var tehtavaEmailEntryTemp = lisakentatTemp.Find(obj => obj.Key.Equals("TehtavaEmail"))?.Value;         
			tehtavaEmailEntry.Text = tehtavaEmailEntryTemp;         

        }

        protected override void LuoValidaattorit()
        {
            base.LuoValidaattorit();
			validationManager.AddFieldValidator(ValidatorBuilder.GetEmailFormatEntryValidator(tehtavaEmailEntry, LanguageManagerEvdanor.CustomContent.TehtavaEmail, false));
		}

        protected override void AsetaExtraContent(StackLayout container)
        {
			var customContent = LanguageManagerEvdanor.CustomContent;
			// The extra line is shown only on iOS.
			this.FindByName<StackLayout>("lineExtra").IsVisible = Device.RuntimePlatform == Device.iOS;
			var tehtavaEmailLabel = new Label() { Text = customContent.TehtavaEmail };
			container.Children.Add(tehtavaEmailLabel);
			tehtavaEmailEntry = new Xamarin.Forms.Entry { BindingContext = this };
			container.Children.Add(tehtavaEmailEntry);
			var liitteetOhjeWebLink = new WebLink { Text = LanguageManagerEvdanor.CustomContent.YhteystietojenTallennusohje, NavigateUrl = "https://members.example" };
			container.Children.Add(liitteetOhjeWebLink);
			container.IsVisible = true;
		}

        protected override void AsetaLisakenttienData()
        {
            // The copy holds the same FieldValue objects, so setting Value on a found item updates
            // editViewModel.Lisakentat itself.
            var lisakentatTemp = new List<FieldValue>(editViewModel.Lisakentat);
			if (lisakentatTemp.Exists(obj => obj.Key.Equals("TehtavaEmail")))
			{
				lisakentatTemp.Find(obj => obj.Key.Equals("TehtavaEmail")).Value = tehtavaEmailEntry.Text;
			}
			else
			{
				var fv = new FieldValue
				{
					Key = "TehtavaEmail",
					TahoId = editViewModel.TahoId,
					Value = tehtavaEmailEntry.Text
				};
				// A missing field is appended to the view model's own list, not the copy, so it is
				// kept.
				editViewModel.Lisakentat.Add(fv);
			}
		}        
    }
}
