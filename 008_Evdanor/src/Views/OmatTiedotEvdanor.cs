/*
 * Supplies the Evdanor member-info view model to the inherited own-details page.
 */
using Evdanor.ViewModels;
using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace Evdanor.Views
{
    public class OmatTiedotEvdanor : KiltaMobiili.Views.OmatTiedot
    {
        public OmatTiedotEvdanor(KiltaMobiili.ViewModels.TahoViewModel viewModel) : base(viewModel)
        {

        }

        protected override JasentiedotViewModel GetJasentiedotViewModel()
        {
            // The callback pushes the member edit page for this page's TahoViewModel.
            return new JasentiedotViewModelEvdanor(KiltaAuthenticationManager.UserData, () => Navigation.PushAsync(Asetukset.PageManager.GetMemberInfoEditPage(TahoViewModel, null)));
        }
    }
}
