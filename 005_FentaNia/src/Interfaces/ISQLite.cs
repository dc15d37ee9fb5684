/*
 * Contract that hands out synchronous and asynchronous SQLite.Net connections.
 */
using SQLite.Net;
using SQLite.Net.Async;

namespace FentaNia.Interfaces
{
    public interface ISQLite
    {
        SQLiteConnection GetConn();
        SQLiteAsyncConnection GetConnAsync();

    }
}
