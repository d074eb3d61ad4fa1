/*
 * Stores Jasenmaksu through JasenmaksuProxy; HaeJasenmaksut returns GetAll, and the empty
 * LoadSubEntities attaches nothing.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class JasenmaksuRepository : SQLiteRepositoryBase<Jasenmaksu, JasenmaksuProxy>
    {
        public IEnumerable<Jasenmaksu> HaeJasenmaksut()
        {
            return GetAll();
        }

        protected override void LoadSubEntities(IEnumerable<Jasenmaksu> entities)
        {}
    }
}
