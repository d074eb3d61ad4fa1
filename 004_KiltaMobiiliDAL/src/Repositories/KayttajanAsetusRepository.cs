/*
 * Stores KayttajanAsetus through KayttajanAsetusProxy rows; its empty LoadSubEntities attaches
 * nothing to loaded entities.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class KayttajanAsetusRepository : SQLiteRepositoryBase<KayttajanAsetus, KayttajanAsetusProxy>
    {
        protected override void LoadSubEntities(IEnumerable<KayttajanAsetus> entities)
        {
        }

    }
}
