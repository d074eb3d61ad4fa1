/*
 * Keeps Taho rows in SQLite together with each taho's extra field values (Lisakentat), which live
 * in a FieldValueRepository created on first use. On load, the values for every taho with a
 * positive TahoId are fetched in one call and then assigned by TahoId. On save, values are written
 * only for tahos whose Lisakentat is not null.
 */
using KiltaMobiili.BLL;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
  public class TahoRepository : SQLiteRepositoryBase<Taho, TahoProxy>
  {
    private FieldValueRepository _fieldValues;

    public TahoRepository()
    {
    }

    public TahoRepository(SQLiteConnection connection) : base(connection)
    {
    }

    protected FieldValueRepository FieldValues 
    { 
      get
      {
        return _fieldValues ?? (_fieldValues = new FieldValueRepository());
      }
    }

    protected override void LoadSubEntities(IEnumerable<Taho> entities)
    {
      var values = FieldValues.GetByTahoId(entities.Where(y => y.TahoId > 0).Select(x => x.TahoId));

      // Tahos whose TahoId is 0 or less are not looked up or assigned, so their Lisakentat stays
      // as it was.
      foreach (var taho in entities.Where(x => x.TahoId > 0))
      {
        taho.Lisakentat = values.Where(x => x.TahoId == taho.TahoId).ToList();
      }
    }

    protected override void OnAddOrUpdate(IEnumerable<Taho> entities)
    {
      base.OnAddOrUpdate(entities);

      foreach (var taho in entities)
      {
        if (taho.Lisakentat != null)
        {
          FieldValues.SaveValues(taho);
        }
      }
    }
  }
}
