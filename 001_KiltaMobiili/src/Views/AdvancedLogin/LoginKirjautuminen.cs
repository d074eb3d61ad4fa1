using KiltaMobiili.BasePages;

namespace KiltaMobiili.Views.AdvancedLogin
{
    // Placeholder until its screen issue lands.
    public class LoginKirjautuminen : BaseContentPage
    {
        public LoginKirjautuminen()
        {
        }
    }
}
