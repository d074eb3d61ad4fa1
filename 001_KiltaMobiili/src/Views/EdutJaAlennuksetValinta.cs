using KiltaMobiili.BasePages;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class EdutJaAlennuksetValinta : BaseContentPage
    {
        public EdutJaAlennuksetValinta()
        {
        }
    }
}
