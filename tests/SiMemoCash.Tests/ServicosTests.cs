/*
 * Runs each service of the data layer against the local test server and its seeded data. Tests
 * check both the values that come back and the validation messages that surface as
 * MsgValidacaoException. Each test uses its own e-mails and references (s2, S10, S14 and so on),
 * so the rows it adds do not collide in the shared server and local store. Tests that touch tables
 * first store a current ECF through GuardarEcf, because those service calls read it from the local
 * store. NovoCliente and NovaPreOrca build the valid payloads that several tests reuse.
 */
using FentaNia.Exceptions;
using Newtonsoft.Json;
using SiClientServ.Helpers;
using SiClientServ.MyModels;
using SiClientServ.MyModels.CadCli;
using SiClientServ.MyModels.CadProd;
using SiClientServ.MyModels.PreVendaOrcamento;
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
    /// The services of 002_SiDadosServ, called against the server stand-in.
    /// </summary>
    [Collection("Servidor")]
    public class ServicosTests
    {
        private readonly ServidorFixture servidor;

        public ServicosTests(ServidorFixture servidor)
        {
            this.servidor = servidor;
            servidor.Conectar();
        }

        private static CadCliGeral NovoCliente(string email)
        {
            // The 10-digit document passes the CPF check and the matching senha and confSenha
            // satisfy the password rule, so only the e-mail varies between clients.
            return new CadCliGeral { docPessoa = 1234567890, nome = "Cliente " + email, email = email, senha = "s1", confSenha = "s1" };
        }

        private static PreOrcaDado NovaPreOrca(int? idCli = null)
        {
            var pre = new PreOrcaDado { idCli = idCli, desconto = 1 };
            // One item of 2 × 18.50 = 37.00; with the desconto of 1 the expected total is 36.00.
            pre.listaItens.Add(new ItemPreOrcaDado { codigo = "101", descricao = "X-Burguer", quant = 2, vUnit = 18.50m });
            return pre;
        }

        [Fact]
        public async Task LoginListaUsuariosEPermissoes()
        {
            var usuario = await LoginService.LoginAsync("admin", "1234");
            Assert.Equal("Administrador", usuario.perfis.Single().valor);
            // The returned user carries no password.
            Assert.Null(usuario.senha);

            // A wrong password surfaces as a validation exception with the server's message, not
            // as a null user.
            var ex = await Assert.ThrowsAsync<MsgValidacaoException>(() => LoginService.LoginAsync("admin", "errada"));
            Assert.Equal("Usuário ou senha inválidos", ex.msg);

            // The user search matches "CAI" against "caixa" regardless of case.
            Assert.Equal(new[] { "caixa" }, (await LoginService.GetListaUsuarios("CAI")).Select(it => it.usuario));
            var pagina2 = await LoginService.GetListaPermissoes("", 1, 2);
            Assert.Equal("Conceder desconto", pagina2.Single().descricao);
        }

        [Fact]
        public async Task Cliente()
        {
            Assert.True(await CadCliService.GetVerificarDado(2, "s2@exemplo.com"));
            var salvo = await CadCliService.PostCadCliGeralAsync(NovoCliente("s2@exemplo.com"));
            Assert.True(salvo.idPessoa > 0);
            Assert.Null(salvo.senha);
            // Checking an e-mail that is already taken throws instead of returning false, and the
            // comparison ignores case: S2 matches the saved s2.
            await Assert.ThrowsAsync<MsgValidacaoException>(() => CadCliService.GetVerificarDado(2, "S2@exemplo.com"));
            Assert.Equal("Cliente s2@exemplo.com", (await CadCliService.GetCliGeral(salvo.idPessoa)).nome);

            Assert.Equal("s2@exemplo.com", (await CadCliService.LoginAsync("s2@exemplo.com", "s1")).usuario);
            Assert.True(await CadCliService.AlterarSenhaAsync("s1", "s2", "s2", salvo.idPessoa));
            // After the change, the old password is refused and the new one is accepted.
            await Assert.ThrowsAsync<MsgValidacaoException>(() => CadCliService.LoginAsync("s2@exemplo.com", "s1"));
            Assert.NotNull(await CadCliService.LoginAsync("s2@exemplo.com", "s2"));
            // A wrong current password fails with this message even though the new pair matches.
            var ex = await Assert.ThrowsAsync<MsgValidacaoException>(() => CadCliService.AlterarSenhaAsync("s1", "a", "a", salvo.idPessoa));
            Assert.Equal("Senha atual não confere", ex.msg);
        }

        [Fact]
        public async Task EnderecosDoCliente()
        {
            var cli = await CadCliService.PostCadCliGeralAsync(NovoCliente("s3@exemplo.com"));
            var end = await CadCliService.PostCadCliEndAsync(new CadCliEnd { idPessoa = cli.idPessoa, cep = "01001000", logradouro = "Praça da Sé", numero = "1", bairro = "Sé", cidade = "São Paulo", uf = "SP" });
            Assert.False(string.IsNullOrEmpty(end.idEnd));
            Assert.Equal("1", (await CadCliService.GetEnds(cli.idPessoa)).Single().numero);

            // An address with only the cep fails validation on the server, and the message names
            // the missing number.
            var ex = await Assert.ThrowsAsync<MsgValidacaoException>(() => CadCliService.PostCadCliEndAsync(new CadCliEnd { idPessoa = cli.idPessoa, cep = "01001000" }));
            Assert.Contains("Informe o número", ex.msg);

            Assert.True(await CadCliService.DeleteCadCliEndAsync(cli.idPessoa, end.idEnd));
            Assert.Empty(await CadCliService.GetEnds(cli.idPessoa));
            // Deleting an address that is already gone returns false instead of throwing.
            Assert.False(await CadCliService.DeleteCadCliEndAsync(cli.idPessoa, end.idEnd));
        }

        [Fact]
        public async Task ConsultaCep()
        {
            Assert.Equal("São Paulo", (await CepService.GetCep("01001000")).cidade);
        }

        [Fact]
        public async Task ProdutosPesquisaCodigoESimplificado()
        {
            // Two products match "x-"; with take 1 and skip 1 the page holds the second in order
            // 1, while totItens still counts both.
            var lista = await CadProdService.GetProd("x-", take: 1, skip: 1, orderBy: 1);
            Assert.Equal(2, lista.totItens);
            Assert.Equal("X-Salada", lista.listaProdutos.Single().descricao);
            // The second argument "2" and the codigo filter together narrow the list to a single
            // product.
            var bebidas = await CadProdService.GetProd("", "2", listaFiltros: new List<ChaveValorDado> { new ChaveValorDado { chave = "codigo", valor = "202" } });
            Assert.Equal("Suco de laranja", bebidas.listaProdutos.Single().descricao);

            long proximo = await CadProdService.GetProximoCodigoProdutoAsync();
            var salvo = await CadProdService.PostCadProdSimplificadoDadoAsync(new CadProdSimplificadoDado { descricao = "Batata & Cheddar S5", valorVenda = 12 });
            // The saved product takes the code that GetProximoCodigoProdutoAsync reported, and the
            // next code moves up by one.
            Assert.Equal(proximo.ToString(), salvo.codigo);
            Assert.Equal("Batata & Cheddar S5", (await CadProdService.GetCadProdSimplificadoDado(salvo.id)).descricao);
            // The search with & and a lower-case cheddar still finds the product, so the ampersand
            // reaches the server intact and the match ignores case.
            Assert.Equal(salvo.id, (await CadProdService.GetProd("& cheddar")).listaProdutos.Single().id);
            Assert.Equal(proximo + 1, await CadProdService.GetProximoCodigoProdutoAsync());
            // The sync call for the last minute includes the product just saved.
            var novos = await DicService.GetProdCompletoSinc(DateTime.Now.AddMinutes(-1));
            Assert.Contains(novos, it => it.idProdutos == salvo.id);

            // A product with no description is refused.
            await Assert.ThrowsAsync<MsgValidacaoException>(() => CadProdService.PostCadProdSimplificadoDadoAsync(new CadProdSimplificadoDado()));
        }

        [Fact]
        public async Task Dicionarios()
        {
            // From the minimum date, with the last two arguments 0 and 1, one attendant comes
            // back; a date an hour ahead returns none.
            var atendentes = await DicService.GetSinc("GetPessoaSinc", DateTime.MinValue, 0, 1);
            Assert.Equal("Ana", atendentes.Single().valor);
            Assert.Empty(await DicService.GetSinc("GetPessoaSinc", DateTime.Now.AddHours(1)));
            Assert.Equal(4, (await DicService.GetProdCompletoSinc(DateTime.MinValue, 0, 4)).Count);

            var salvo = await DicService.PostAsync("PostComposicoes", new ChaveValorDado { chave = "9", idInfo = 9, valor = "Sem gelo S6" });
            Assert.True(salvo.id > 0);
            // Searching "gelo s6" finds the saved value regardless of case.
            Assert.Equal("Sem gelo S6", (await DicService.Get("GetComposicoes", "gelo s6")).Single().valor);
            // The new composition appears in the sync list for the last minute.
            Assert.Contains(await DicService.GetSinc("GetComposicoesSinc", DateTime.Now.AddMinutes(-1)), it => it.id == salvo.id);
        }

        [Fact]
        public async Task InicioApp()
        {
            var inicio = await MobService.GetInicioAppMob();
            Assert.Equal("Lanchonete Exemplo", inicio.nomeEmpresa);
            // The ecf field is a JSON string, decoded here into ECFDado; the seeded id is 1.
            Assert.Equal(1, JsonConvert.DeserializeObject<SiClientServ.MyModels.InicioApp.ECFDado>(inicio.ecf).id);
            // The users list in the start data must not contain the admin password "1234".
            Assert.DoesNotContain("1234", inicio.usuarios);
        }

        [Fact]
        public async Task Orcamentos()
        {
            var salvo = await OrcamentosService.PostPreOrcaDadoAsync(NovaPreOrca());
            Assert.True(salvo.id > 0);
            Assert.Equal(36.00m, (await OrcamentosService.GetOrcamentoById(salvo.id)).tot);

            var ex = await Assert.ThrowsAsync<MsgValidacaoException>(() => OrcamentosService.PostPreOrcaDadoAsync(new PreOrcaDado { tipo = 2 }));
            // A type-2 budget with no items and no client reports both problems, each on a line
            // ending in a newline.
            Assert.Equal("Inclua ao menos um item\nInforme o cliente\n", ex.msg);
        }

        [Fact]
        public async Task ContaDaPessoa()
        {
            var cli = await CadCliService.PostCadCliGeralAsync(NovoCliente("s9@exemplo.com"));
            await PreVendasService.PostPreOrcaDadoAsync(NovaPreOrca(cli.idPessoa));
            await PreVendasService.PostPreOrcaDadoAsync(NovaPreOrca(cli.idPessoa));
            var conta = await PessoaContaService.GetPessoaContaDado(cli.idPessoa);
            Assert.Equal("Cliente s9@exemplo.com", conta.nome);
            // Two pre-sales of 36.00 each for this client add up to 72.00.
            Assert.Equal(72.00m, conta.total);
        }

        [Fact]
        public async Task Mesas()
        {
            await servidor.GuardarEcf(7);
            var item = await PreVendasService.PostAddItemMesaDado(new ItemMesaDado { referencia = "S10", idProdutos = 1, quant = 2 });
            // The item takes ECF 7 stored by GuardarEcf, and product 1 at quantity 2 comes to
            // 37.00.
            Assert.Equal(7, item.idECF);
            Assert.Equal(37.00m, item.totLiquidoPreVenda);
            var item2 = await PreVendasService.PostAddItemMesaDado(new ItemMesaDado { referencia = "S10", idProdutos = 3, quant = 1 });
            // A second item under the same reference joins the same pre-sale; product 3 adds 6.00
            // for 43.00.
            Assert.Equal(item.idPreVenda, item2.idPreVenda);
            Assert.Equal(43.00m, item2.totLiquidoPreVenda);
            Assert.Contains(await PreVendasService.GetNumeroPrevendaDado(), it => it.id == "S10");

            await PreVendasService.PostDelItemMesaDado(new DeleteMesa { idPreVenda = item.idPreVenda, idItensPreVenda = item.idItensPreVenda });
            var mesa = (await PreVendasService.GetPreVendasByReferecia("S10")).Single();
            // Removing the first item leaves only the 6.00 drink.
            Assert.Equal(6.00m, mesa.ValorTotalLiquido);
            Assert.Equal("Refrigerante lata", mesa.lista.Single().descricao);

            Assert.Equal("S10B", await PreVendasService.GetRenomearPreVenda("S10", "S10B"));
            // A second rename from the old reference S10 is refused.
            await Assert.ThrowsAsync<MsgValidacaoException>(() => PreVendasService.GetRenomearPreVenda("S10", "S10C"));
            await PreVendasService.PostDelMesaDado(item.idPreVenda);
            Assert.Empty(await PreVendasService.GetPreVendasByReferecia("S10B"));

            await servidor.GuardarEcf(8);
            // After the table is deleted and the ECF is switched to 8, the deleted pre-sale is no
            // longer listed.
            Assert.DoesNotContain(await PreVendasService.GetNumeroPrevendaDado(), it => it.idPreVenda == item.idPreVenda);
        }

        [Fact]
        public async Task ImpressaoDaPreVenda()
        {
            await servidor.GuardarEcf(0);
            var item = await PreVendasService.PostAddItemMesaDado(new ItemMesaDado { referencia = "S11", idProdutos = 2, quant = 3 });
            await PreVendasService.GetImprimirPreVenda(item.idPreVenda, 11, 1);
            // Printed output lands in the fixture's folder as one text file per printer name, here
            // 11 for the pre-sale print.
            Assert.Contains("Mesa: S11", servidor.Impresso("11"));
            // Product 2 at quantity 3 comes to 60.00.
            Assert.Contains("60.00", servidor.Impresso("11"));
            await PreVendasService.GetReImprimirPreVendaCozinha(item.idPreVenda, 12, 1);
            Assert.Contains("COZINHA - REIMPRESSÃO", servidor.Impresso("12"));

            // X-Salada goes to its kitchen printer, impNaoFiscal 2.
            await PreVendasService.PostImprimirPreVendasCozinha(new List<ItemMesaDado> { item });
            Assert.Contains("3 x X-Salada", servidor.Impresso("2"));
            // After the kitchen print, the item's tagImp reads 1.
            Assert.Equal(1, (await PreVendasService.GetPreVendasByReferecia("S11")).Single().lista.Single().tagImp);
        }

        [Fact]
        public async Task PreVendas()
        {
            var salvo = await PreVendasService.PostPreOrcaDadoAsync(NovaPreOrca());
            var lido = await PreVendasService.GetPreVendaById(salvo.id);
            // NovaPreOrca's item of 2 × 18.50 gives a subTot of 37.00, before the desconto.
            Assert.Equal(37.00m, lido.subTot);
            Assert.Equal("X-Burguer", lido.listaItens.Single().descricao);
        }

        [Fact]
        public async Task Vitrine()
        {
            Assert.Equal("Suco de laranja", (await ProdVitrineService.GetProd("SUCO")).listaProdutos.Single().descricao);
            Assert.True(await ProdVitrineService.PostAddViewLikeAsync(4, 1));
            // After a view or like for product 4, that product leads the first home showcase list.
            Assert.Equal(4, (await ProdVitrineService.GetProdVitrineHome(2)).Single().listaProdutos.First().id);
            Assert.Equal(2, (await ProdVitrineService.GetDeptVitrineHome()).Single().listaDepartamentos.Count);
            // The image call for ids "1,3" returns three entries.
            Assert.Equal(3, (await ProdVitrineService.GetImgProdVitrine("1,3")).Count);
            Assert.Equal("xburguer1", (await ProdVitrineService.GetProdId("1")).imgId);
            // A view or like for id 999, which has no product, is refused.
            await Assert.ThrowsAsync<MsgValidacaoException>(() => ProdVitrineService.PostAddViewLikeAsync(999, 1));
        }

        [Fact]
        public async Task Memo()
        {
            await servidor.GuardarEcf(0);
            // Table S14 starts closed.
            Assert.False(await MemoCashService.GetMesaAberta("S14", "1"));
            // The memo is a flat list of key/value rows: mesa and vendedor first, then each
            // produto followed by its composicao rows, with quant and total carrying the item
            // amounts.
            var memo = new List<ChaveValorDado>
            {
                new ChaveValorDado { chave = "mesa", valor = "S14" },
                new ChaveValorDado { chave = "vendedor", idInfo = 10, valor = "Ana" },
                new ChaveValorDado { chave = "produto", idInfo = 1, valor = "X-Burguer", quant = 2, total = 18.50m },
                new ChaveValorDado { chave = "composicao", idInfo = 1, valor = "Sem cebola" },
                new ChaveValorDado { chave = "produto", idInfo = 3, valor = "Refrigerante lata", quant = 1, total = 6.00m },
            };
            await MemoCashService.PostMesaAsync(memo);
            Assert.True(await MemoCashService.GetMesaAberta("S14", "1"));
            var mesa = (await PreVendasService.GetPreVendasByReferecia("S14")).Single();
            Assert.Equal("Ana", mesa.nomeVend);
            // 2 × 18.50 + 6.00 gives 43.00, and the composition attaches to the item before it,
            // which leaves the drink with none.
            Assert.Equal(43.00m, mesa.ValorTotalLiquido);
            Assert.Equal(new[] { "Sem cebola", null }, mesa.lista.Select(it => it.composicaoStr));

            await MemoCashService.GetImprimirPreVenda("S14", 3);
            // The printer name pdv3 comes from the point of sale 3 passed to GetImprimirPreVenda.
            Assert.Contains("Sem cebola", servidor.Impresso("pdv3"));

            // Only the mesa and vendedor rows, with no produto, are refused.
            var ex = await Assert.ThrowsAsync<MsgValidacaoException>(() => MemoCashService.PostMesaAsync(memo.Take(2).ToList()));
            Assert.Equal("Inclua ao menos um item", ex.msg);
        }

        [Fact]
        public async Task ListaGenerica()
        {
            await servidor.GuardarEcf(0);
            await PreVendasService.PostAddItemMesaDado(new ItemMesaDado { referencia = "S15", idProdutos = 1, quant = 1 });
            // With "post", the search text S15 selects that table's pre-sale, and its items
            // serialize with the reference.
            var lista = await new BaseService().GetItens("api/PreVendas/GetPreVendas", "post", "S15");
            Assert.Equal(1, lista.totItens);
            Assert.Contains("\"referencia\":\"S15\"", JsonConvert.SerializeObject(lista.listaItens));

            await servidor.GuardarEcf(99);
            // With ECF 99 stored, the ECF-aware service finds none of the S15 rows.
            Assert.Equal(0, (await new ComECFBaseService().GetItens("api/PreVendas/GetPreVendas", "get", "S15")).totItens);
        }

        [Fact]
        public void SessaoUsuarioAdministrador()
        {
            // The session user is kept as a JSON string in the local config, and a profile valued
            // Administrador makes that user an administrator.
            ConfigAcessoDados.ConfigPrincLocalCurrent.usuarioObj = JsonConvert.SerializeObject(new UsuarioLoginDado { usuario = "admin", perfis = new List<ChaveValorDado> { new ChaveValorDado { valor = "Administrador" } } });
            Assert.Equal("admin", UtilDadosServ.GetUsuarioCurrent().usuario);
            Assert.True(UtilDadosServ.VerificarUsuarioAdm());
            // GetClient builds its client from the address that Conectar set.
            Assert.Equal(new Uri(servidor.Endereco), UtilDadosServ.GetClient().BaseAddress);
        }
    }
}
