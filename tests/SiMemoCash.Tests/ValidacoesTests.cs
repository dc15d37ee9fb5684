/*
 * Unit checks of the client-side validators and the general helpers, run with no server or store,
 * which is why this class sits outside the Servidor collection. The validators return a string of
 * messages, each ending in a newline, or an empty string when nothing is wrong. The cases below
 * pin down the order of those messages and the numbers behind totals, document checks and
 * formatting.
 */
using FentaNia.Exceptions;
using FentaNia.Helpers;
using SiClientServ.Helpers;
using SiClientServ.MyModels.CadCli;
using SiClientServ.MyModels.CadProd;
using SiClientServ.MyModels.PreVendaOrcamento;
using SiClientServ.MyModels.PreVendas;
using SiClientServ.Validations.CadCli;
using SiClientServ.Validations.CadProd;
using SiClientServ.Validations.PreVenda;
using Xunit;

namespace SiMemoCash.Tests
{
    /// <summary>
    /// The validations of 004_SiClientServ and the helpers of 005_FentaNia.
    /// </summary>
    public class ValidacoesTests
    {
        [Fact]
        public void ClienteEEndereco()
        {
            var ficha = new CadCliGeral { docPessoa = 1234567890, nome = "Ana", email = "ana@exemplo.com", senha = "a", confSenha = "a" };
            Assert.Equal("", UtilCadCli.ValidarCadCliGeral(ficha));
            // Changing the last digit breaks the CPF check digit.
            ficha.docPessoa = 1234567891;
            ficha.confSenha = "b";
            ficha.email = "ana@";
            // The messages come in field order: document, then e-mail, then password.
            Assert.Equal("CPF inválido\nE-Mail inválido\nInforme senha e confirnma senha iguais\n", UtilCadCli.ValidarCadCliGeral(ficha));
            // Only the cep message is expected, even though the other address fields are empty
            // too.
            Assert.Equal("Informe um cep\n", UtilCadCli.ValidarCadCliEnd(new CadCliEnd { numero = "1" }));
            Assert.Equal("Informe o bairro\n", UtilCadCli.ValidarCadCliEnd(new CadCliEnd { cep = "1", logradouro = "R", numero = "1", cidade = "C", uf = "SP" }));
        }

        [Fact]
        public void DigitosDeCpfECnpj()
        {
            Assert.True(UtilCliServ.ValidaCPF("52998224725"));
            // A CPF held as a long loses its leading zero, and the 10-digit string still passes,
            // as does a number written with dots and a dash.
            Assert.True(UtilCliServ.ValidaCPF(1234567890L.ToString()));
            Assert.True(UtilCliServ.ValidaCPF("001.234.567-97"));
            Assert.False(UtilCliServ.ValidaCPF("52998224724"));
            // Eleven equal digits and a 12-digit value are both rejected.
            Assert.False(UtilCliServ.ValidaCPF("11111111111"));
            Assert.False(UtilCliServ.ValidaCPF("529982247250"));

            Assert.True(UtilCliServ.ValidaCNPJ("11222333000181"));
            // A CNPJ stored as a 13-digit long is accepted in the same way.
            Assert.True(UtilCliServ.ValidaCNPJ(1122233000120L.ToString()));
            Assert.False(UtilCliServ.ValidaCNPJ("11222333000182"));
            Assert.DoesNotContain("CNPJ", UtilCadCli.ValidarCadCliGeral(new CadCliGeral { docPessoa = 1122233000120, pessoaJuridica = true }));
            Assert.Contains("CNPJ inválido", UtilCadCli.ValidarCadCliGeral(new CadCliGeral { docPessoa = 1234567890, pessoaJuridica = true }));
        }

        [Fact]
        public void ProdutoSimplificado()
        {
            Assert.Equal("Informe a descrição\n", UtilCadProd.ValidarCadProdSimplificado(new CadProdSimplificadoDado()));
            Assert.Equal("", UtilCadProd.ValidarCadProdSimplificado(new CadProdSimplificadoDado { descricao = "Pão" }));
        }

        [Fact]
        public void TotaisDescontoEValidacaoDaPreVenda()
        {
            var item = new ItemPreOrcaDado { vUnit = 3.99m, quant = 2.5m, acrescimo = 0.50m, desconto = 1.00m };
            UtilPreOrca.AtualizarSubTotalItem(item);
            // 3.99 × 2.5 = 9.975, plus the 0.50 acrescimo and less the 1.00 desconto gives 9.475,
            // expected as 9.48.
            Assert.Equal(9.48m, item.tot);

            var pre = new PreOrcaDado { acrescimo = 1, desconto = 3 };
            pre.listaItens.Add(new ItemPreOrcaDado { quant = 2, vUnit = 10, tot = 19 });
            UtilPreOrca.AtualizarTotaisPreOrca(pre);
            Assert.Equal(20.00m, pre.subTot);
            // subTot 20.00 is 2 × 10 and not the item's tot of 19, while tot 17.00 is 19 + 1 − 3.
            Assert.Equal(17.00m, pre.tot);

            Assert.Equal("", UtilPreOrca.ValidarPreOrcaDado(pre));
            // Validating a second time gives the same result and leaves subTot unchanged; parcelas
            // reads 1 afterwards.
            Assert.Equal("", UtilPreOrca.ValidarPreOrcaDado(pre));
            Assert.Equal(20.00m, pre.subTot);
            Assert.Equal(1, pre.parcelas);

            pre.desconto = 20;
            // A desconto equal to the subTot is allowed; one cent more fails and leaves the reason
            // in the static msgErro.
            Assert.True(UtilPreOrca.ValidarDesconto(pre));
            pre.desconto = 20.01m;
            Assert.False(UtilPreOrca.ValidarDesconto(pre));
            Assert.Equal("Desconto maior que sub-total", UtilPreOrca.msgErro);

            Assert.Equal("Inclua ao menos um item\nInforme o cliente\n", UtilPreOrca.ValidarPreOrcaDado(new PreOrcaDado { tipo = 2, idCli = 0 }));
        }

        [Fact]
        public void ItensDeMesaEDePreVenda()
        {
            Assert.Equal("Informe o produto\nInforme a referência\n", UtilPreVenda.ValidarItemMesa(new ItemMesaDado()));
            Assert.Equal("", UtilPreVenda.ValidarItemMesa(new ItemMesaDado { idProdutos = 1, referencia = "1" }));
            Assert.Equal("Informe o item da pré-venda\n", UtilPreVenda.ValidarRemoveItemMesa(new DeleteMesa { idPreVenda = 1 }));
            var item = new ItemPreOrcaDado { codigo = "1", descricao = "Pão", vUnit = 1, quant = 1, tot = 0 };
            Assert.Equal("Total liquido não pode ser zero\n", UtilPreVenda.ValidarItemPreOrcaDado(item));
            item.tot = 1000000000m;
            // One billion is past the allowed limit, and the message goes on to show the value.
            Assert.StartsWith("Valor informado maior que o permitido\nValor: ", UtilPreVenda.ValidarItemPreOrcaDado(item));
            // An item with only tot set yields four separate messages.
            Assert.Equal(4, UtilPreVenda.ValidarItemPreOrcaDado(new ItemPreOrcaDado { tot = 1 }).Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
            // A negative unit price and quantity are reported even though their product, −6 × −2,
            // matches tot 12.
            Assert.Equal("Valor unitário não pode ser menor ou igual a zero\nQuantidade não pode ser menor ou igual a zero\n",
                UtilPreVenda.ValidarItemPreOrcaDado(new ItemPreOrcaDado { codigo = "1", descricao = "Pão", vUnit = -6, quant = -2, tot = 12 }));
        }

        [Fact]
        public void TextosDocumentosEListas()
        {
            // (10 − 3) / 2 = 3 spaces go in front and none after; with null the result is 5
            // spaces.
            Assert.Equal("   ABC", Util.CentralizaTexto("ABC", 10));
            Assert.Equal("     ", Util.CentralizaTexto(null, 10));
            Assert.True(Util.ValidarEmail("ana.maria@exemplo.com.br"));
            // A one-letter top-level domain is refused.
            Assert.False(Util.ValidarEmail("ana@exemplo.c"));
            // Height is in centimetres: 70 / 1.75² ≈ 22.86, and a height of 0 gives 0 instead of a
            // division error.
            Assert.Equal(22.86m, Math.Round(Util.GetIMC(70, 175), 2));
            Assert.Equal(0, Util.GetIMC(70, 0));
            Assert.Equal(2, Util.GetMedia3(1, 2, 3));
            // A 10-digit number is padded to 11 and shaped as a CPF, 14 digits are shaped as a
            // CNPJ, and 15 digits give an empty string.
            Assert.Equal("012.345.678-90", Util.GetDocFormatado(1234567890));
            Assert.Equal("11.222.333/0001-81", Util.GetDocFormatado(11222333000181));
            Assert.Equal("", Util.GetDocFormatado(123456789012345));
            Assert.Equal("0134", "(01) 3-4".ExtrairNumeros());
            Assert.Equal("ab", "a1-b".ExtrairLetras());
            Assert.Null(((string)null).ExtrairNumeros());
            // Non-numeric parts and 9999999999 are dropped, while ExtrairValoresString keeps the
            // empty part between two semicolons.
            Assert.Equal(new List<long> { 1, 3 }, Util.ExtrairValoresInt("1;x;3;9999999999"));
            Assert.Equal(new List<string> { "a", "", "b" }, Util.ExtrairValoresString("a;;b"));
        }

        [Fact]
        public void ExcecoesLevamTituloMensagemECores()
        {
            var validacao = new MsgValidacaoException("AVISO", "m", 1);
            // A tipo of 1 with no colours gives black text on yellow, and Message matches msg.
            Assert.Equal(("AVISO", "m", "m", 1, "Black", "Yellow"), (validacao.titulo, validacao.msg, validacao.Message, validacao.tipo, validacao.corTexto, validacao.corFundo));
            var cores = new SisBaseException("t", "m", 2, "White", "Red");
            Assert.Equal(("White", "Red"), (cores.corTexto, cores.corFundo));
            // Without a tipo, no background colour is set.
            Assert.Null(new MsgValidacaoException("t", "m").corFundo);
            Assert.Equal("", new ErroSubmitServException("t", "m").erroValidacao);
            var inner = new Exception("x");
            Assert.Same(inner, new ErroLoadServException("t", "m", inner).InnerException);
        }
    }
}
