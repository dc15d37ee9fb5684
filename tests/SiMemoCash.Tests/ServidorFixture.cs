using CydaVan.Helpers;
using CydaVan.LocalModels;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using SiClientServ.MyModels.InicioApp;
using SiDadosServ;
using SiDadosServ.Helpers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiMemoCash.Tests
{
    /// <summary>
    /// One server stand-in on a free 127.0.0.1 port and one local store for the run: the client
    /// and the session in ConfigAcessoDados are static.
    /// </summary>
    public class ServidorFixture : IAsyncLifetime
    {
        public const string NomeServidor = "testes";
        public string Pasta { get; } = Directory.CreateTempSubdirectory("SiMemoCashTestes").FullName;
        public string Endereco { get; private set; }
        private WebApplication app;

        public async Task InitializeAsync()
        {
            app = SiServ.Servidor.Criar(new[] { "--urls", "http://127.0.0.1:0", "--pastaImpressao", Pasta });
            await app.StartAsync();
            Endereco = app.Urls.First() + "/";
            XamarinPlataforma.PlataformaLocal.Iniciar(Pasta);
            Conectar();
        }

        /// <summary>
        /// Points the services at the stand-in, as the program does at start.
        /// </summary>
        public void Conectar()
        {
            ConfigAcessoDados.nomeServidorCurrent = NomeServidor;
            ConfigAcessoDados.ConfigPrincLocalCurrent = new ConfigPrincLocal { nomeServidor = NomeServidor, enderecoServidor = Endereco, tamPag = 50 };
            ConfigAcessoDados.usuarioCurrent = null;
            UtilDadosServ.client = null;
        }

        /// <summary>
        /// The current ECF the services tag table calls with; 0 leaves none stored.
        /// </summary>
        public async Task GuardarEcf(int id)
        {
            var conn = await UtilLocal.GetConnAsync();
            await conn.ExecuteAsync("delete from ObjetosLocal where nomeServidor=? and id=?", NomeServidor, "ecfCurrent");
            if (id > 0)
                await conn.InsertAsync(new ObjetosLocal { nomeServidor = NomeServidor, id = "ecfCurrent", objeto = JsonConvert.SerializeObject(new ECFDado { id = id }) });
        }

        public string Impresso(string impressora)
        {
            string arquivo = Path.Combine(Pasta, "impressora-" + impressora + ".txt");
            return File.Exists(arquivo) ? File.ReadAllText(arquivo) : "";
        }

        public async Task DisposeAsync()
        {
            await app.StopAsync();
        }
    }

    [CollectionDefinition("Servidor")]
    public class ServidorCollection : ICollectionFixture<ServidorFixture>
    {
    }
}
