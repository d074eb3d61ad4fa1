using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class RSSPage : BaseContentPage
    {
        public RSSPage(string feedUrl, string title)
        {
        }

        public RSSPage(RSSPageViewModel viewModel, string title)
        {
        }
    }
}
