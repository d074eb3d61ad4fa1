using KiltaMobiili.BasePages;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class TilaaKyselyTaiViesti : BaseContentPage
    {
        public TilaaKyselyTaiViesti()
        {
        }
    }
}
