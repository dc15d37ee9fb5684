/*
 * Checks the local SQLite store behind UtilLocal, which the fixture's platform setup places as
 * Dados.db3 in its temporary folder. Each test writes or reads through UtilLocal's sync and async
 * connections and then inspects the tables directly. The server names l1 to l4b keep each test's
 * rows apart in the shared file.
 */
using CydaVan.Helpers;
using CydaVan.LocalModels;
using FentaNia;
using SiDadosServ.Services;
using Xunit;

namespace SiMemoCash.Tests
{
    /// <summary>
    /// The local store of 001_CydaVanHelpers, through the ISQLite the platform stand-in registers.
    /// </summary>
    [Collection("Servidor")]
    public class LocalTests
    {
        private readonly ServidorFixture servidor;

        public LocalTests(ServidorFixture servidor)
        {
            this.servidor = servidor;
            // xUnit builds a new instance for each test, so this resets the static session before
            // every one; an earlier test may have replaced the client or the current server.
            servidor.Conectar();
        }

        [Fact]
        public async Task AbreBancoComTodasAsTabelas()
        {
            var conn = UtilLocal.GetConn();
            conn.Insert(new DicionariosLocal { idDic = "L1", nomeServidor = "l1", chaveStr = "1", valor = 2.5m });
            // The row written through the synchronous connection is read back through the async
            // one, so both must open the same file.
            var connAsync = await UtilLocal.GetConnAsync();
            var lido = await connAsync.Table<DicionariosLocal>().Where(it => it.idDic == "L1").FirstOrDefaultAsync();
            Assert.Equal(2.5m, lido.valor);
            Assert.True(File.Exists(Path.Combine(servidor.Pasta, "Dados.db3")));
            // Expects twelve tables whose names end in Local once the connections have been
            // opened.
            Assert.Equal(12, conn.ExecuteScalar<int>("select count(*) from sqlite_master where type='table' and name like '%Local'"));
        }

        [Fact]
        public async Task LimparTabelasLocaisEsperaAsTabelasCaírem()
        {
            var conn = await UtilLocal.GetConnAsync();
            await conn.InsertAsync(new ProdutosLocal { idProdutos = 1, nomeServidor = "l2" });
            await UtilLocal.LimparTabelasLocais();
            Assert.Equal(0, await conn.ExecuteScalarAsync<int>("select count(*) from sqlite_master where type='table' and name like '%Local'"));
            // After the drop, a new connection from GetConnAsync is expected to query
            // ProdutosLocal again and find it empty.
            Assert.Equal(0, await (await UtilLocal.GetConnAsync()).Table<ProdutosLocal>().CountAsync());
        }

        [Fact]
        public async Task AcessoAtualGravadoELido()
        {
            await UtilLocal.SetAcessoServidorDadoCurrentAsync(new ConfigPrincLocal { nomeServidor = "l3", enderecoServidor = "http://127.0.0.1:1/" });
            Assert.Equal("http://127.0.0.1:1/", (await UtilLocal.GetAcessoServidorDadoCurrentAsync()).enderecoServidor);
            await UtilLocal.SetAcessoServidorDadoCurrentAsync(new ConfigPrincLocal { nomeServidor = "l3", enderecoServidor = "http://127.0.0.1:2/" });
            // The second set overwrites the first: the sync getter sees port 2, and one row is
            // left under the key.
            Assert.Equal("http://127.0.0.1:2/", UtilLocal.GetAcessoServidorDadoCurrent().enderecoServidor);
            var conn = await UtilLocal.GetConnAsync();
            Assert.Equal(1, await conn.Table<ObjetosLocal>().Where(it => it.id == ConstantesLocais.AcessoServidorDadoCurrent).CountAsync());
        }

        [Fact]
        public async Task PDVGuardadoParaCadaServidor()
        {
            // The point of sale is stored as the app start data brings it.
            var inicio = await MobService.GetInicioAppMob();
            var conn = await UtilLocal.GetConnAsync();
            await conn.InsertAsync(new ObjetosLocal { nomeServidor = "l4", id = ConstantesLocais.pontoVendaCurrent, objeto = inicio.pontoVenda });
            await conn.InsertAsync(new ObjetosLocal { nomeServidor = "l4b", id = ConstantesLocais.pontoVendaCurrent, objeto = "{\"id\":5}" });
            Assert.Equal(1, await UtilLocal.GetPDV("l4"));
            Assert.Equal(5, await UtilLocal.GetPDV("l4b"));
            // A server name with no stored point of sale gives 0; for l4 the value 1 is the id
            // carried in the start data.
            Assert.Equal(0, await UtilLocal.GetPDV("sem-pdv"));
        }
    }
}
