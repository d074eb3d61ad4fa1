/*
 * Concrete subclass of Linkki used as the stored type by LinkkiRepository.
 */
using KiltaMobiili.BLL;

namespace KiltaMobiili.DAL
{
    public class LinkkiProxy : Linkki
    {
        public LinkkiProxy()
        { }
    }
}
