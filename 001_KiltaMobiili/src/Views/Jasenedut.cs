using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class Jasenedut : BaseContentPage
    {
        public Jasenedut(TahoJasenpalvelukuvaus palveluntarjoaja)
        {
        }
    }
}
