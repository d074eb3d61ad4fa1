/*
 * Keeps member-service descriptions in SQLite and splits them by whether YhdistysId is null
 * (liitto level) or set (yhdistys level). Each delete method first queries the matching rows and
 * then passes them to DeleteAll, returning its count. The delete and clear hooks also act on
 * JasenetuRepository: before a delete they remove the benefits tied to the same entities, and
 * before a clear they clear that whole repository.
 */
using KT.Utils.Mobile;
using KiltaMobiili.BLL;
using SQLiteRepository;
using System.Collections.Generic;

namespace KiltaMobiili.DAL.Repositories
{
  public class TahoJasenpalvelukuvausRepository : SQLiteRepositoryBase<TahoJasenpalvelukuvaus, TahoJasenpalvelukuvausProxy>
  {
    public IEnumerable<TahoJasenpalvelukuvaus> HaeLiitonPalvelukuvaukset()
    {
      return Query("YhdistysId IS NULL");
    }

    public IEnumerable<TahoJasenpalvelukuvaus> HaeYhdistystenPalvelukuvaukset()
    {
      return Query("YhdistysId IS NOT NULL");
    }

    public IEnumerable<TahoJasenpalvelukuvaus> HaeYhdistystenPalvelukuvaukset(IEnumerable<int> yhdistysIdt)
    {
      // The ids are joined with commas to form the IN list, so ids 3 and 7 give the filter
      // YhdistysId IN (3,7).
      var yhdistysIds = yhdistysIdt.CollectionToCsv(",");
      return Query("YhdistysId IN (" + yhdistysIds + ")");
    }

    public int PoistaLiitonPalvelukuvaukset()
    {
      var items = HaeLiitonPalvelukuvaukset();

      return DeleteAll(items);
    }

    public int PoistaYhdistystenPalvelukuvaukset()
    {
      var items = HaeYhdistystenPalvelukuvaukset();

      return DeleteAll(items);
    }

    protected override void LoadSubEntities(IEnumerable<TahoJasenpalvelukuvaus> entities)
    {
    }

    protected override void OnBeforeClear()
    {
      base.OnBeforeClear();

      var repo = new JasenetuRepository();

      repo.Clear();
    }

    protected override void OnBeforeDelete(IEnumerable<TahoJasenpalvelukuvaus> entities)
    {
      base.OnBeforeDelete(entities);

      var repo = new JasenetuRepository();

      repo.PoistaPalveluntarjoajienEdut(entities);
    }
  }
}
