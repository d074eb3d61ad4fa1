using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class Materiaalit : BaseContentPage
    {
        public Materiaalit(MateriaalitViewModel viewModel)
        {
        }
    }
}
