/*
 * Attaches to each loaded Jasenyys its Jasenyhdistys, read from Taho rows.
 */
using System.Collections.Generic;
using System.Linq;
using KiltaMobiili.BLL;
using KT.Utils.Mobile;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class JasenyysRepository : SQLiteRepositoryBase<Jasenyys, JasenyysProxy>
    {
        protected override void LoadSubEntities(IEnumerable<Jasenyys> entities)
        {
            // A new TahoRepository is made on each call.
            var repo = new TahoRepository();
            var yhdistysIdLista = entities.Select(x => x.JasenyhdistysId).CollectionToCsv(",");
            // One query fetches every Taho whose TahoId appears as some JasenyhdistysId.
            var yhdistykset = repo.Query("TahoId IN (" + yhdistysIdLista + ")");
            // Pairs each Jasenyys with the Taho whose TahoId equals its JasenyhdistysId.
            CollectionUtils.JoinEntities(entities, yhdistykset,
                                         (x, y) => x.JasenyhdistysId == y.TahoId,
                                         (a, b) => a.Jasenyhdistys = b);
        }
    }
}
