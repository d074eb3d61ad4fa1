/*
 * Stores AppResource through AppResourceProxy rows; LoadSubEntities is empty, so loaded entries
 * get nothing attached.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class AppResourceRepository : SQLiteRepositoryBase<AppResource, AppResourceProxy>
    {
        protected override void LoadSubEntities(IEnumerable<AppResource> entities)
        {
        }
    }
}
