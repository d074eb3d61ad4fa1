using KiltaMobiili.BasePages;
using KiltaMobiili.BLL;

namespace KiltaMobiili.Views
{
    // Placeholder until its screen issue lands.
    public class TapahtumailmoittautuminenEdit : BaseContentPage
    {
        public TapahtumailmoittautuminenEdit(Tapahtuma tapahtuma, Tapahtumailmoittautuminen ilmoittautuminen)
        {
        }
    }
}
