/*
 * Opens SQLite.Net connections to the file Dados.db3 in the folder named by the bancoDados
 * setting, one synchronous and one async. Both methods read the setting on every call, so a folder
 * changed in ConfigWindow applies to connections opened afterwards.
 */
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Platform.Win32;
using SQLite.Net.Interop;

namespace SiMemoCash
{
    public class SQLite_Win
    {
        public static SQLiteConnection GetConn()
        {
            var dbname = "Dados.db3";
            var pasta = (string)Properties.Settings.Default["bancoDados"];
            
            var path = System.IO.Path.Combine(pasta, dbname);
            SQLiteConnection conn = new SQLiteConnection(new SQLitePlatformWin32(), path);
            return conn;
        }
        


       public static SQLiteAsyncConnection GetConnAsync()
        {
            var dbname = "Dados.db3";
            var pasta = (string)Properties.Settings.Default["bancoDados"];
            var path = System.IO.Path.Combine(pasta, dbname);

            // Passing true asks for DateTime values to be stored as ticks.
            var stringConn = new SQLiteConnectionString(path, true);            
            SQLiteAsyncConnection conn = new SQLiteAsyncConnection(() =>new SQLiteConnectionWithLock(new SQLitePlatformWin32(), stringConn));
            return conn;
        }

    }
}
