using Xamarin.Forms;

namespace KiltaMobiili.CustomControls
{
    /// <summary>
    /// Tabbed page whose native tab strip CustomTabbedPageRenderer hides.
    /// </summary>
    public class CustomTabbedPage : TabbedPage
    {
    }
}
