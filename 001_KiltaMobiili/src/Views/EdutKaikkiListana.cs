using KiltaMobiili.BasePages;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class EdutKaikkiListana : BaseContentPage
    {
        public EdutKaikkiListana()
        {
        }
    }
}
