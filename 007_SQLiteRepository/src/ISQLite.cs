/*
 * Supplies the SQLite connection that parameterless repositories fetch through DependencyService.
 */
using SQLite;

namespace SQLiteRepository
{
    public interface ISQLite
    {
        /// <summary>
        /// A null result skips table creation, so IsConnected returns false.
        /// </summary>
        SQLiteConnection GetConnection();
    }
}
