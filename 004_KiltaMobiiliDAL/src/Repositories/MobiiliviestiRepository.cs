/*
 * Reads Mobiiliviesti summaries: the highest stored Id and the number of unread rows.
 */
using System.Collections.Generic;
using System.Linq;
using KiltaMobiili.BLL;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class MobiiliviestiRepository : SQLiteRepositoryBase<Mobiiliviesti, MobiiliviestiProxy>
    {
        public int? GetLatestMessageId()
        {
            var messages = GetAll();
            // Null when no rows are stored, otherwise the largest Id, e.g. Ids 3, 9, 5 give 9.
            int? id = null;
            if (messages.Any())
            {
                id = messages.Max(x => x.Id);
            }
            return id;
        }

        public int GetUnreadCount()
        {
            // The table name comes from the proxy class name; a null Luettu counts as unread, as 0
            // does.
            string query = "SELECT COUNT(*) FROM " + typeof(MobiiliviestiProxy).Name + " WHERE IFNULL(Luettu, 0) = 0";
            return connection.ExecuteScalar<int>(query);
        }

        protected override void LoadSubEntities(IEnumerable<Mobiiliviesti> entities)
        {
        }
    }
}
