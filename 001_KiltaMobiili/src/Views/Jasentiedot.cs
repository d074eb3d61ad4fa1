using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class Jasentiedot : BaseTabbedPage
    {
        public Jasentiedot(TahoViewModel viewModel)
        {
        }
    }
}
