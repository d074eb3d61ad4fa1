/*
 * Stores Luottamustoimi in the RyhmanluottamustoimiProxy table read by
 * LuottamustoimihenkilotRepository; LoadSubEntities attaches nothing.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class RyhmanluottamustoimiRepository : SQLiteRepositoryBase<Luottamustoimi, RyhmanluottamustoimiProxy>
    {
        protected override void LoadSubEntities(IEnumerable<Luottamustoimi> entities)
        { }
    }
}
