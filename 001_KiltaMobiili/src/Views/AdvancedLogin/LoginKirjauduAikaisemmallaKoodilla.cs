using KiltaMobiili.BasePages;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;

namespace KiltaMobiili.Views.AdvancedLogin
{
    // Placeholder until its screen issue lands.
    public class LoginKirjauduAikaisemmallaKoodilla : BaseContentPage
    {
        public LoginKirjauduAikaisemmallaKoodilla(Kirjautumistiedot kirjautumistiedot)
        {
        }

        public LoginKirjauduAikaisemmallaKoodilla(KiltaAuthenticationManager authManager, NetworkHelper networkHelper)
        {
        }
    }
}
