/*
 * Keeps Yhteystieto entities in SQLite through the generic repository base. LoadSubEntities does
 * nothing, so entities come back as queried.
 */
using KiltaMobiili.BLL;
using System.Collections.Generic;
using SQLite;
using SQLiteRepository;
using KT.Utils.Mobile;

namespace KiltaMobiili.DAL.Repositories
{
  public class YhteystietoRepository : SQLiteRepositoryBase<Yhteystieto, YhteystietoProxy>
  {
    protected override void LoadSubEntities(IEnumerable<Yhteystieto> entities)
    {
    }
  }
}
