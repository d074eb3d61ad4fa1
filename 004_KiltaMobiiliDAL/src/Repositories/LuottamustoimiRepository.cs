/*
 * Stores Luottamustoimi in the LuottamustoimiProxy table, apart from
 * RyhmanluottamustoimiRepository's table; LoadSubEntities attaches nothing.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class LuottamustoimiRepository : SQLiteRepositoryBase<Luottamustoimi, LuottamustoimiProxy>
    {
        protected override void LoadSubEntities(IEnumerable<Luottamustoimi> entities)
        { }
    }
}
