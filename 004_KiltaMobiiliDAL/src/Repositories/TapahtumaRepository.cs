/*
 * Keeps Tapahtuma entities in SQLite through the generic repository base, and loads no
 * sub-entities.
 */
using KiltaMobiili.BLL;
using SQLiteRepository;
using System.Collections.Generic;

namespace KiltaMobiili.DAL.Repositories
{
  public class TapahtumaRepository : SQLiteRepositoryBase<Tapahtuma, TapahtumaProxy>
  {
    protected override void LoadSubEntities(IEnumerable<Tapahtuma> entities)
    {
    }
  }
}
