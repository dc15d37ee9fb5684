/*
 * Hands out SQLite connections on which the tables for twelve local model types exist. When no
 * connection is passed in, it opens a new one through SQLite_Win. The sync and async methods
 * create the same tables in the same order, so both kinds of connection share one schema.
 */
using System;
using System.Threading.Tasks;
using CydaVan.LocalModels;
using SQLite.Net;
using SQLite.Net.Async;

namespace SiMemoCash
{
    public class UtilLocal
    {
        /// <summary>
        /// With the default null, a new connection is opened. A connection that is passed in is
        /// prepared and returned as it is.
        /// </summary>
        public static SQLiteConnection GetConn(SQLiteConnection conn=null)
        {
            if (conn == null)
            {
                conn = SQLite_Win.GetConn();                
            }
            // CreateTable creates a missing table and keeps an existing one, so this can run on
            // every request.
            conn.CreateTable<ObjetosLocal>();
            conn.CreateTable<ConfigPrincLocal>();
            conn.CreateTable<DicionariosLocal>();
            conn.CreateTable<ProdutosLocal>();
            conn.CreateTable<ProdutosSeriaisLocal>();
            conn.CreateTable<PessoaLocal>();
            conn.CreateTable<PessoaProdutosLocal>();
            conn.CreateTable<DicionarioDatasLocal>();
            conn.CreateTable<ProdCarrinhoLocal>();
            conn.CreateTable<ProdDesejoLocal>();
            conn.CreateTable<ChaveValorLocal>();
            conn.CreateTable<MenuSistemaLocal>();
           

            return conn;

        }

        public static async Task<SQLiteAsyncConnection> GetConnAsync(SQLiteAsyncConnection conn = null)
        {
            if (conn == null)
            {
                conn = SQLite_Win.GetConnAsync();
            }
           
            // Each await finishes one table before the next starts, in the same order as the
            // synchronous method.
            await conn.CreateTableAsync<ObjetosLocal>();
            await conn.CreateTableAsync<ConfigPrincLocal>();
            await conn.CreateTableAsync<DicionariosLocal>();
            await conn.CreateTableAsync<ProdutosLocal>();
            await conn.CreateTableAsync<ProdutosSeriaisLocal>();
            await conn.CreateTableAsync<PessoaLocal>();
            await conn.CreateTableAsync<PessoaProdutosLocal>();
            await conn.CreateTableAsync<DicionarioDatasLocal>();
            await conn.CreateTableAsync<ProdCarrinhoLocal>();
            await conn.CreateTableAsync<ProdDesejoLocal>();
            await conn.CreateTableAsync<ChaveValorLocal>();
            await conn.CreateTableAsync<MenuSistemaLocal>();
            

            return conn;

        }
    }
}
