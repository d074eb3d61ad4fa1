/*
 * Keeps Tapahtumailmoittautuminen entities in SQLite through the generic repository base.
 * LoadSubEntities is empty, so nothing extra is attached.
 */
using KiltaMobiili.BLL;
using SQLiteRepository;
using System.Collections.Generic;

namespace KiltaMobiili.DAL.Repositories
{
  public class TapahtumaIlmoittautuminenRepository : SQLiteRepositoryBase<Tapahtumailmoittautuminen, TapahtumailmoittautuminenProxy>
  {
    protected override void LoadSubEntities(IEnumerable<Tapahtumailmoittautuminen> entities)
    {
    }
  }
}
