/*
 * Maps LocalDataItem with Key as its string primary key, so one row exists per key.
 */
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class LocalDataItemProxy : LocalDataItem
    {
        /// <summary>
        /// sqlite-net builds rows through a parameterless constructor; this one passes null key and
        /// value.
        /// </summary>
        public LocalDataItemProxy() 
            : this(null, null)
        {
        }

        public LocalDataItemProxy(string key, string value)
            : base(key, value)
        { }

        [PrimaryKey] public override string Key { get => base.Key; set => base.Key = value; }
    }
}
