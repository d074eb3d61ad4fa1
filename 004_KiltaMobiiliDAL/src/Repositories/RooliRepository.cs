/*
 * Attaches to each loaded Rooli its Henkilo, read from Taho rows.
 */
using System.Collections.Generic;
using System.Linq;
using KiltaMobiili.BLL;
using KT.Utils.Mobile;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class RooliRepository : SQLiteRepositoryBase<Rooli, RooliProxy>
    {
        protected override void LoadSubEntities(IEnumerable<Rooli> entities)
        {
            // A new TahoRepository is made on each call.
            var repo = new TahoRepository();
            var liittyvaTahoIdLista = entities.Select(x => x.HenkiloId).CollectionToCsv(",");
            // One query fetches every Taho whose TahoId is some Rooli's HenkiloId.
            var henkilot = repo.Query("TahoId IN (" + liittyvaTahoIdLista + ")");
            // Pairs each Rooli with the Taho whose TahoId equals its HenkiloId, setting Henkilo.
            CollectionUtils.JoinEntities(entities, henkilot,
                                         (x, y) => x.HenkiloId == y.TahoId,
                                         (a, b) => a.Henkilo = b);
        }
    }
}
