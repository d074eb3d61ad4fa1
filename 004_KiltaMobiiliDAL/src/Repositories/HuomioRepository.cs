/*
 * Specializes the SQLite repository base for Huomio entities paired with HuomioProxy.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using KT.Utils.Mobile;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class HuomioRepository : SQLiteRepositoryBase<Huomio, HuomioProxy>
    {
        /// <summary>
        /// Left empty, so Huomio entities load without any sub-entities.
        /// </summary>
        protected override void LoadSubEntities(IEnumerable<Huomio> entities)
        { }
    }
}
