/*
 * Concrete subclass of KayttajanAsetus used as the stored type by KayttajanAsetusRepository.
 */
using KiltaMobiili.BLL;

namespace KiltaMobiili.DAL
{
    public class KayttajanAsetusProxy : KayttajanAsetus
    {
        public KayttajanAsetusProxy()
        { }
    }
}
