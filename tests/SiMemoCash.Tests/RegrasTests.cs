/*
 * Pins down behaviour shared by the data services when they run against the local test server.
 * Failure tests point the static UtilDadosServ.client at a path that does not answer. Query tests
 * swap in a client whose Gravador handler records each request line and then passes the request on
 * to the real server. Because the client is static, each constructor call to Conectar clears it,
 * so the next test gets a fresh one from GetClient.
 */
using FentaNia.Exceptions;
using SiClientServ.MyModels;
using SiClientServ.MyModels.PreVendas;
using SiDadosServ;
using SiDadosServ.Helpers;
using SiDadosServ.Services;
using SiDadosServ.Services.Base;
using SiDadosServ.Services.Pessoa;
using Xunit;

namespace SiMemoCash.Tests
{
    /// <summary>
    /// The rules the services rest on: how failures reach the caller, empty bodies, the query
    /// GetItens builds and the shared client.
    /// </summary>
    [Collection("Servidor")]
    public class RegrasTests
    {
        private readonly ServidorFixture servidor;

        public RegrasTests(ServidorFixture servidor)
        {
            this.servidor = servidor;
            servidor.Conectar();
        }

        /// <summary>
        /// Forwards to the server and keeps what was asked.
        /// </summary>
        private class Gravador : DelegatingHandler
        {
            /// <summary>
            /// Holds the method plus path and query of each request, in the order sent; the
            /// assertions compare the whole list.
            /// </summary>
            public List<string> pedidos = new List<string>();

            public Gravador() : base(new HttpClientHandler())
            {
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                pedidos.Add(request.Method + " " + request.RequestUri.PathAndQuery);
                return base.SendAsync(request, cancellationToken);
            }
        }

        [Fact]
        public async Task StatusDeFalhaEmbrulhadoOndeOCodigoEmbrulha()
        {
            // Every service call now goes to a path under naoexiste/ and fails.
            UtilDadosServ.client = new HttpClient { BaseAddress = new Uri(servidor.Endereco + "naoexiste/") };
            var ex = await Assert.ThrowsAsync<ErroLoadServException>(() => CepService.GetCep("01001000"));
            // The wrapping services raise ErroLoadServException with this fixed title and message,
            // and keep the HttpRequestException as the inner exception.
            Assert.Equal(("DIFICULDADE", "Dificuldade ao obter Dados"), (ex.titulo, ex.msg));
            Assert.IsType<HttpRequestException>(ex.InnerException);
            await Assert.ThrowsAsync<ErroLoadServException>(() => new BaseService().GetItens("api/PreVendas/GetPreVendas", "get", ""));
            await Assert.ThrowsAsync<ErroLoadServException>(() => new ComECFBaseService().GetItens("api/PreVendas/GetPreVendas", "get", ""));
            await Assert.ThrowsAsync<ErroLoadServException>(() => PreVendasService.GetNumeroPrevendaDado());

            // These calls let HttpRequestException through unwrapped, while GetPessoaContaDado
            // returns null instead of throwing.
            await Assert.ThrowsAsync<HttpRequestException>(() => DicService.PostAsync("PostComposicoes", new ChaveValorDado()));
            await Assert.ThrowsAsync<HttpRequestException>(() => PreVendasService.PostAddItemMesaDado(new ItemMesaDado()));
            await Assert.ThrowsAsync<HttpRequestException>(() => MemoCashService.GetMesaAberta("1", "1"));
            Assert.Null(await PessoaContaService.GetPessoaContaDado(1));
        }

        [Fact]
        public async Task CorpoVazioDaNulo()
        {
            // These keys have no record on the server, and each service turns the empty body into
            // null.
            Assert.Null(await CepService.GetCep("99999999"));
            Assert.Null(await CadCliService.GetCliGeral(-1));
            Assert.Null(await CadProdService.GetCadProdSimplificadoDado(-1));
            Assert.Null(await OrcamentosService.GetOrcamentoById(-1));
            Assert.Null(await PreVendasService.GetPreVendaById(-1));
            Assert.Null(await PessoaContaService.GetPessoaContaDado(-1));
            Assert.Null(await ProdVitrineService.GetProdId("-1"));
        }

        [Fact]
        public async Task ConsultaMontadaPorGetItens()
        {
            var gravador = new Gravador();
            UtilDadosServ.client = new HttpClient(gravador) { BaseAddress = new Uri(servidor.Endereco) };
            // The arguments after the filters are skip, take and orderby, so 2, 10 and 3 give
            // skip=2, take=10 and orderby=3 after valor=M.
            await new BaseService().GetItens("api/PreVendas/GetPreVendas", "get", "M", null, 2, 10, 3);
            // An empty search and a skip of 0 are left out of the query, and with no orderby only
            // take=10 remains.
            await new BaseService().GetItens("api/PreVendas/GetPreVendas", "post", "", null, 0, 10);
            await servidor.GuardarEcf(5);
            // With ECF 5 stored locally, ComECFBaseService puts idECF=5 ahead of take and skip.
            await new ComECFBaseService().GetItens("api/PreVendas/GetPreVendas", "get", "", null, 1, 10);
            await servidor.GuardarEcf(0);
            // With no ECF and a take of 0, only valor=M is left.
            await new ComECFBaseService().GetItens("api/PreVendas/GetPreVendas", "get", "M", null, 0, 0);
            Assert.Equal(new[]
            {
                "GET /api/PreVendas/GetPreVendas?valor=M&take=10&skip=2&orderby=3",
                "POST /api/PreVendas/GetPreVendas?take=10",
                "GET /api/PreVendas/GetPreVendas?idECF=5&take=10&skip=1",
                "GET /api/PreVendas/GetPreVendas?valor=M",
            }, gravador.pedidos);
        }

        [Fact]
        public async Task DadoVerificadoVaiInteiro()
        {
            var gravador = new Gravador();
            UtilDadosServ.client = new HttpClient(gravador) { BaseAddress = new Uri(servidor.Endereco) };
            Assert.True(await CadCliService.GetVerificarDado(2, "ana+loja@exemplo.com"));
            // The + and @ are percent-encoded, so the server gets the e-mail whole and not a space
            // in place of the +.
            Assert.Equal("GET /api/CadCli/VerificarDado?verificacao=2&dado=ana%2Bloja%40exemplo.com", gravador.pedidos.Single());
        }

        [Fact]
        public async Task FiltrosDeGetItensVaoNoCorpo()
        {
            await servidor.GuardarEcf(0);
            await PreVendasService.PostAddItemMesaDado(new ItemMesaDado { referencia = "R1", idProdutos = 1, quant = 1 });
            await PreVendasService.PostAddItemMesaDado(new ItemMesaDado { referencia = "R2", idProdutos = 1, quant = 1 });
            var filtro = new List<ChaveValorDado> { new ChaveValorDado { chave = "referencia", valor = "R2" } };
            // Items are added under references R1 and R2, and the referencia filter sent in the
            // post body narrows the count to one.
            Assert.Equal(1, (await new BaseService().GetItens("api/PreVendas/GetPreVendas", "post", "", filtro)).totItens);
            // Any verb but "post" leaves the filters out.
            Assert.True((await new BaseService().GetItens("api/PreVendas/GetPreVendas", "get", "", filtro)).totItens >= 2);
        }

        [Fact]
        public void ClienteSoGuardadoComEndereco()
        {
            UtilDadosServ.client = null;
            ConfigAcessoDados.ConfigPrincLocalCurrent.enderecoServidor = "";
            // An empty address makes building the client fail, and nothing is stored in the static
            // field.
            Assert.Throws<UriFormatException>(() => UtilDadosServ.GetClient());
            Assert.Null(UtilDadosServ.client);
            ConfigAcessoDados.ConfigPrincLocalCurrent.enderecoServidor = servidor.Endereco;
            // Once an address is set, GetClient builds and stores a client whose base is that
            // address.
            Assert.Equal(new Uri(servidor.Endereco), UtilDadosServ.GetClient().BaseAddress);
        }
    }
}
