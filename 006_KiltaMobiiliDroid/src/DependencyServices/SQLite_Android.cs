/*
 * Opens the app's SQLite database, whose file name comes from the settings, in the personal
 * documents folder.
 */
using KiltaMobiili.Asetukset;
using SQLite;
using SQLiteRepository;
using System;
using System.IO;
using System.Runtime.CompilerServices;

[assembly: Xamarin.Forms.Dependency(typeof(KiltaMobiili.Droid.DependencyServices.SQLite_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class SQLite_Android : ISQLite
    {
        public SQLiteConnection GetConnection()
        {
            var sqliteFilename = AsetuksetBase.HaeAsetukset().DbName;
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var path = Path.Combine(documentsPath, sqliteFilename);

            // The true argument stores DateTime values as ticks; each call opens and returns a new
            // connection.
            return new SQLiteConnection(path, true);
        }
    }
}
