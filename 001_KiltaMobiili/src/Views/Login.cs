using KiltaMobiili.BasePages;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class Login : BaseContentPage
    {
        public Login(bool arvo)
        {
        }
    }
}
