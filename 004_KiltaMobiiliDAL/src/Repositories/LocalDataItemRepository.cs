/*
 * Stores LocalDataItem through LocalDataItemProxy rows keyed by Key; LoadSubEntities is empty and
 * attaches nothing.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class LocalDataItemRepository : SQLiteRepositoryBase<LocalDataItem, LocalDataItemProxy>
    {
        protected override void LoadSubEntities(IEnumerable<LocalDataItem> entities)
        {
        }
    }
}
