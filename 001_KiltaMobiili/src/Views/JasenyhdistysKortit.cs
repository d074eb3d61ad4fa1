using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class JasenyhdistysKortit : BaseContentPage
    {
        public JasenyhdistysKortit(TahoViewModel viewModel)
        {
        }
    }
}
