// Stand-in for SQLite.Net-PCL, which NuGet no longer serves: only the members this code calls,
// each handing the real work on to sqlite-net-pcl (namespace SQLite).
using System;

namespace SQLite.Net.Interop
{
    /// <summary>
    /// The platform a connection runs on; sqlite-net-pcl finds its native library by itself.
    /// </summary>
    public interface ISQLitePlatform
    {
    }
}

namespace SQLite.Net.Platform.Win32
{
    public class SQLitePlatformWin32 : Interop.ISQLitePlatform
    {
    }
}

namespace SQLite.Net
{
    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(Interop.ISQLitePlatform plataforma, string databasePath)
            : base(databasePath)
        {
        }
    }

    public class SQLiteConnectionString : SQLite.SQLiteConnectionString
    {
        public SQLiteConnectionString(string databasePath, bool storeDateTimeAsTicks)
            : base(databasePath, storeDateTimeAsTicks)
        {
        }
    }

    public class SQLiteConnectionWithLock : SQLite.SQLiteConnectionWithLock
    {
        public SQLiteConnectionWithLock(Interop.ISQLitePlatform plataforma, SQLiteConnectionString connectionString)
            : base(connectionString)
        {
        }
    }
}

namespace SQLite.Net.Async
{
    public class SQLiteAsyncConnection : SQLite.SQLiteAsyncConnection
    {
        /// <summary>
        /// sqlite-net-pcl keeps its own pool of locked connections, so the factory is asked once
        /// for the database it opens.
        /// </summary>
        public SQLiteAsyncConnection(Func<SQLiteConnectionWithLock> fabricaConexao)
            : base(ObterConnectionString(fabricaConexao))
        {
        }

        private static SQLite.SQLiteConnectionString ObterConnectionString(Func<SQLiteConnectionWithLock> fabricaConexao)
        {
            using (var conexao = fabricaConexao())
            {
                return new SQLite.SQLiteConnectionString(conexao.DatabasePath, conexao.StoreDateTimeAsTicks);
            }
        }
    }
}
