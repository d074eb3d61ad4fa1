using KiltaMobiili.BasePages;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class Etusivu : BaseContentPage
    {
        public Etusivu()
        {
        }
    }
}
