/*
 * Loads Jasenetukategoria rows together with their TahoJasenpalvelukuvaus entries, read through a
 * repository it owns. Each Hae method first selects entries, collects their ToimialaId values,
 * queries categories with those Ids and joins entries to categories where ToimialaId equals Id,
 * setting Palveluntarjoajat. The two Hae methods split entries by whether YhdistysId is null.
 */
using System.Collections.Generic;
using System.Linq;
using KiltaMobiili.BLL;
using KT.Utils.Mobile;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class JasenetukategoriaRepository : SQLiteRepositoryBase<Jasenetukategoria, JasenetukategoriaProxy>
    {
        /// <summary>
        /// Created in the constructor and used by every query here.
        /// </summary>
        private readonly TahoJasenpalvelukuvausRepository _jasenpalvelukuvausRepo;

        public JasenetukategoriaRepository()
        {
            _jasenpalvelukuvausRepo = new TahoJasenpalvelukuvausRepository();
        }
        public IEnumerable<Jasenetukategoria> HaeLiitonKategoriat()
        {
            // Starts from entries, so only categories with at least one matching entry are
            // returned.
            var palvelukuvaukset = _jasenpalvelukuvausRepo.Query("YhdistysId IS NULL");
            // Distinct keeps each ToimialaId once, e.g. 4, 4, 7 becomes 4, 7.
            string kategoriaIdLista = palvelukuvaukset.Select(x => x.ToimialaId).Distinct().CollectionToCsv(",");
            var kategoriat = Query("Id IN (" + kategoriaIdLista + ")");
            // The lambdas pair each category with entries whose ToimialaId equals its Id and store
            // them as Palveluntarjoajat.
            CollectionUtils.JoinEntitiesManyToOne(kategoriat, palvelukuvaukset,
                                                  (x, y) => y.ToimialaId == x.Id,
                                                  (a, b) => a.Palveluntarjoajat = b);
            return kategoriat;
        }

        public IEnumerable<Jasenetukategoria> HaeYhdistystenKategoriat()
        {
            var palvelukuvaukset = _jasenpalvelukuvausRepo.Query("YhdistysId IS NOT NULL");
            // No Distinct here, so a shared ToimialaId repeats in the IN list; SQL IN returns the
            // same rows either way.
            string kategoriaIdLista = palvelukuvaukset.Select(x => x.ToimialaId).CollectionToCsv(",");
            var kategoriat = Query("Id IN (" + kategoriaIdLista + ")");
            CollectionUtils.JoinEntitiesManyToOne(kategoriat, palvelukuvaukset,
                                                  (x, y) => y.ToimialaId == x.Id,
                                                  (a, b) => a.Palveluntarjoajat = b);
            return kategoriat;
        }

        /// <summary>
        /// Fills Palveluntarjoajat for the given categories from entries whose ToimialaId is among
        /// their Ids.
        /// </summary>
        protected override void LoadSubEntities(IEnumerable<Jasenetukategoria> entities)
        {
            string kategoriaIdLista = entities.Select(x => x.Id).CollectionToCsv(",");
            var palveluntarjoajat = _jasenpalvelukuvausRepo.Query(string.Format("ToimialaId IN ({0})", kategoriaIdLista));
            CollectionUtils.JoinEntitiesManyToOne(entities, palveluntarjoajat, (x, y) => y.ToimialaId == x.Id, (a, b) => a.Palveluntarjoajat = b);
        }
    }
}
