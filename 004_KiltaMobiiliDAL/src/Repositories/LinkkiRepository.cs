/*
 * Stores Linkki through LinkkiProxy rows; the empty LoadSubEntities attaches nothing after
 * loading.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class LinkkiRepository : SQLiteRepositoryBase<Linkki, LinkkiProxy>
    {
        protected override void LoadSubEntities(IEnumerable<Linkki> entities)
        {
        }
    }
}
