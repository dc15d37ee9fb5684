/*
 * Keeps the app's local data in SQLite through a connection supplied by the platform's ISQLite
 * service via Xamarin DependencyService. Opening a connection, sync or async, also creates the
 * twelve local tables, and LimparTabelasLocais drops the same twelve. The remaining methods store
 * single values as JSON strings in ObjetosLocal rows found by id. Every reader and writer opens
 * its connection through GetConn or GetConnAsync first, so the tables exist before any query runs.
 * The current server access is written only by the async setter and can be read back through
 * either the sync or the async getter.
 */
using Newtonsoft.Json;
using CydaVan.LocalModels;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;
using FentaNia;
using FentaNia.Interfaces;
using SiClientServ.MyModels.InicioApp;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CydaVan.Helpers
{
    public class UtilLocal
    {
        /// <summary>
        /// Reuses the given connection or asks the platform for a new one. CreateTable is then
        /// called for all twelve types on every call, creating any table that is missing.
        /// </summary>
        public static SQLiteConnection GetConn(SQLiteConnection conn = null)
        {
            if (conn == null)
            {
                
                conn = DependencyService.Get<ISQLite>().GetConn();
            }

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

        /// <summary>
        /// Async counterpart of GetConn over the same twelve types. Each CreateTableAsync is
        /// awaited before the next starts, so the tables are set up one at a time.
        /// </summary>
        public static async Task<SQLiteAsyncConnection> GetConnAsync(SQLiteAsyncConnection conn = null)
        {
            if (conn == null)
            {
                conn = DependencyService.Get<ISQLite>().GetConnAsync();
            }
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

        /// <summary>
        /// Drops every local table; await it before opening the store again.
        /// </summary>
        public static async Task LimparTabelasLocais(SQLiteAsyncConnection conn = null)
        {
            if (conn == null)
            {
                conn = DependencyService.Get<ISQLite>().GetConnAsync();
            }
            // Drops the same twelve types that GetConnAsync creates, each awaited in turn. The
            // next call to GetConn or GetConnAsync therefore recreates all of them empty.
            await conn.DropTableAsync<ObjetosLocal>();
            await conn.DropTableAsync<ConfigPrincLocal>();
            await conn.DropTableAsync<DicionariosLocal>();
            await conn.DropTableAsync<ProdutosLocal>();
            await conn.DropTableAsync<ProdutosSeriaisLocal>();
            await conn.DropTableAsync<PessoaLocal>();
            await conn.DropTableAsync<PessoaProdutosLocal>();
            await conn.DropTableAsync<DicionarioDatasLocal>();
            await conn.DropTableAsync<ProdCarrinhoLocal>();
            await conn.DropTableAsync<ProdDesejoLocal>();
            await conn.DropTableAsync<ChaveValorLocal>();
            await conn.DropTableAsync<MenuSistemaLocal>();

        }

        /// <summary>
        /// Retorna o Acesso Atual
        /// </summary>
        public static async Task<ConfigPrincLocal> GetAcessoServidorDadoCurrentAsync()
        {
            var conn = await UtilLocal.GetConnAsync();
            // The id must match exactly, leading space included, or this row will not be found;
            // the reader, the sync reader and the setter all use this same key.
            ObjetosLocal o = await conn.Table<ObjetosLocal>().Where(it => it.id == ConstantesLocais.AcessoServidorDadoCurrent).FirstOrDefaultAsync();
            // A missing row and a row with an empty objeto both return null, so callers cannot
            // tell "never set" from "cleared".
            if (o != null && !string.IsNullOrEmpty(o.objeto))
            {
                return JsonConvert.DeserializeObject<ConfigPrincLocal>(o.objeto);
            }
            return null;
        }

        /// <summary>
        /// Retorna o Acesso Atual
        /// </summary>
        public static ConfigPrincLocal GetAcessoServidorDadoCurrent()
        {
            // Blocking variant using the same key and JSON format, so it reads the value written
            // by SetAcessoServidorDadoCurrentAsync.
            var conn = UtilLocal.GetConn();
            ObjetosLocal o = conn.Table<ObjetosLocal>().Where(it => it.id == ConstantesLocais.AcessoServidorDadoCurrent).FirstOrDefault();
            if (o != null && !string.IsNullOrEmpty(o.objeto))
            {
                return JsonConvert.DeserializeObject<ConfigPrincLocal>(o.objeto);
            }
            return null;
        }

        /// <summary>
        /// Define o Acesso Atual
        /// </summary>
        public static async Task SetAcessoServidorDadoCurrentAsync(ConfigPrincLocal config)
        {
            var conn = await UtilLocal.GetConnAsync();
            // The lookup decides between insert and update, which keeps at most one row for this
            // key when calls do not overlap.
            ObjetosLocal o = await conn.Table<ObjetosLocal>().Where(it => it.id == ConstantesLocais.AcessoServidorDadoCurrent).FirstOrDefaultAsync();
            // The row is inserted the first time the access is set.
            if (o == null)
            {
                await conn.InsertAsync(new ObjetosLocal { id = ConstantesLocais.AcessoServidorDadoCurrent, objeto = JsonConvert.SerializeObject(config) });
                return;
            }
            // The whole stored JSON is replaced. A null config serializes to the text "null", and
            // the getters then deserialize that back to null.
            o.objeto = JsonConvert.SerializeObject(config);
            await conn.UpdateAsync(o);

        }

        /// <summary>
        /// Retorna o PDV
        /// </summary>
        public static async Task<Int32> GetPDV(string nomeServidor)
        {
            // The filter uses both nomeServidor and the fixed id, so each server name can hold its
            // own point-of-sale row.
            var conn = await UtilLocal.GetConnAsync();
            // Stored as the JSON of the point of sale, like ecfCurrent; 0 when none is stored.
            ObjetosLocal o = await conn.Table<ObjetosLocal>().Where(it => it.nomeServidor == nomeServidor && it.id == ConstantesLocais.pontoVendaCurrent).FirstOrDefaultAsync();
            if (o != null && !string.IsNullOrEmpty(o.objeto))
            {
                // Only the id of the stored point of sale is returned; its other fields are
                // discarded.
                return JsonConvert.DeserializeObject<PontoVendaDado>(o.objeto).id;
            }
            return 0;
        }
    }
}
