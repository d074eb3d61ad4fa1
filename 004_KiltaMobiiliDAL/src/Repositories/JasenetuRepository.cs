/*
 * Reads and deletes Jasenetu rows by PalvelukuvausId, which holds the Id of a
 * TahoJasenpalvelukuvaus.
 */
using System.Collections.Generic;
using System.Linq;
using KiltaMobiili.BLL;
using KT.Utils.Mobile;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class JasenetuRepository : SQLiteRepositoryBase<Jasenetu, JasenetuProxy>
    {
        public IEnumerable<Jasenetu> HaePalveluntarjoajanEdut(int palvelukuvausId)
        {
            string query = "PalvelukuvausId = " + palvelukuvausId.ToString();
            return Query(query);
        }

        public int PoistaPalveluntarjoajienEdut(IEnumerable<TahoJasenpalvelukuvaus> palvelukuvaukset)
        {
            // Returns 0 without touching the table for an empty list, so no empty IN clause is
            // built.
            if (!palvelukuvaukset.Any())
                return 0;
            var ids = palvelukuvaukset.Select(x => x.Id).CollectionToCsv(",");
            // Returns what Delete reports for all rows under any of the given Ids.
            return Delete("PalvelukuvausId IN (" + ids + ")");
        }

        protected override void LoadSubEntities(IEnumerable<Jasenetu> entities)
        { }
    }
}
