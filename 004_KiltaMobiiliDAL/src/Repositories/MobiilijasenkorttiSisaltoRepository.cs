/*
 * Selects and deletes MobiilijasenkorttiSisalto rows by KategoriaId or ParentId; both selects sort
 * by Jarjestysnumero ascending.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class MobiilijasenkorttiSisaltoRepository : SQLiteRepositoryBase<MobiilijasenkorttiSisalto, MobiilijasenkorttiSisaltoProxy>
    {
        /// <summary>
        /// Deletes by KategoriaId alone; rows are not followed through ParentId.
        /// </summary>
        public int DeleteByCategoryId(int categoryId)
        {
            string query = "KategoriaId = " + categoryId.ToString();
            return Delete(query);
        }
        /// <summary>
        /// Deletes only the direct children of parentId; their own children stay.
        /// </summary>
        public int DeleteByParentId(int parentId)
        {
            string query = "ParentId = " + parentId.ToString();
            return Delete(query);
        }

        public IEnumerable<MobiilijasenkorttiSisalto> GetByCategoryId(int categoryId)
        {
            // Appends the ordering to the condition text, e.g. category 3 gives KategoriaId = 3
            // Order by Jarjestysnumero asc.
            string query = "KategoriaId = " + categoryId.ToString() + " Order by Jarjestysnumero asc";
            return Query(query);
        }

        public IEnumerable<MobiilijasenkorttiSisalto> GetByParentId(int parentId)
        {
            // Same ordering as GetByCategoryId, applied to the direct children of parentId.
            string query = "ParentId = " + parentId.ToString() + " Order by Jarjestysnumero asc";
            return Query(query);
        }
        protected override void LoadSubEntities(IEnumerable<MobiilijasenkorttiSisalto> entities)
        {
        }
    }
}
