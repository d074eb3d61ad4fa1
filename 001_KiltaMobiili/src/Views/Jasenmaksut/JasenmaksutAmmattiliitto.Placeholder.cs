using KiltaMobiili.BasePages;

namespace KiltaMobiili.Views.Jasenmaksut
{
    // Placeholder until its screen issue lands.
    public class JasenmaksutAmmattiliitto : BaseContentPage
    {
        public JasenmaksutAmmattiliitto()
        {
        }
    }
}
