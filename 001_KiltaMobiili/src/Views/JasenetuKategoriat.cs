using KiltaMobiili.BasePages;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class JasenetuKategoriat : BaseContentPage
    {
        public JasenetuKategoriat()
        {
        }

        public JasenetuKategoriat(bool naytaLiitonEdut, bool naytaYhdistystenEdut)
        {
        }
    }
}
