using KiltaMobiili.BasePages;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;

namespace KiltaMobiili.Views.AdvancedLogin
{
    // Placeholder until its screen issue lands.
    public class LoginSyotakoodi : BaseContentPage
    {
        public LoginSyotakoodi(Kirjautumistiedot kirjautumistiedot)
        {
        }

        public LoginSyotakoodi(string jasennumero, string email, string puhelinnumero, KiltaAuthenticationManager authManager)
        {
        }
    }
}
