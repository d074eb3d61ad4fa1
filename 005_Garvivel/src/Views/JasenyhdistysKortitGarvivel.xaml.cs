/*
 * Builds this app's association card list by wrapping each membership's association in the
 * app-specific card view model.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.ViewModels;
using KiltaMobiili.Views;
using Garvivel.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Garvivel.Views
{
    public class JasenyhdistysKortitGarvivel : JasenyhdistysKortit
    {
        public JasenyhdistysKortitGarvivel(TahoViewModel viewModel) : base(viewModel)
        {
        }

        public override void AsetaYhdistystiedotKortit()
        {
            var lista = new List<YhdistyskorttiViewModelGarvivel>();

            // Memberships with no association are skipped, so the list can be shorter than
            // jasenyydet or empty. Both jasenyydet and roolit come from the base class.
            foreach (var jasenyys in jasenyydet)
            {
                var yhdistys = jasenyys.Jasenyhdistys;

                if (yhdistys != null)
                {
                    lista.Add(new YhdistyskorttiViewModelGarvivel(yhdistys, jasenyys, roolit));
                }
            }

            // Items holds base-type view models, so each card is upcast. Assigning a new
            // collection replaces earlier cards, so repeated calls do not pile up duplicates.
            KortitViewModel.Items = new ObservableCollection<YhdistyskorttiViewModel>(lista
                .Select(model => model as YhdistyskorttiViewModel));
        }
    }
}
