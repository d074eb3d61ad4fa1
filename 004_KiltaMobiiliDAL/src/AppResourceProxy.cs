/*
 * Subclasses AppResource so sqlite-net can map it to a table with Id as an auto-incremented
 * primary key.
 */
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class AppResourceProxy : AppResource
    {
        public AppResourceProxy()
        { }

        /// <summary>
        /// Passes an empty string as the third base argument.
        /// </summary>
        public AppResourceProxy(string key, string value)
            : base(key, value, "")
        {
        }

        [PrimaryKey, AutoIncrement] public override int? Id { get => base.Id; set => base.Id = value; }
    }
}
