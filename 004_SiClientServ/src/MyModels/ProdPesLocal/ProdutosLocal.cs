/*
 * A flat product record with no behaviour, holding codes, units, supplier data, tax rates and
 * codes, several prices and flags. Nullable properties such as idFornecedores, impostoIBPT and the
 * aliquota fields can hold "absent" apart from zero. Non-nullable decimals and ints default to 0,
 * and bools default to false. Nothing here validates ranges or keeps related fields consistent.
 */
using System;

namespace SiClientServ.MyModels.ProdPesLocal
{
    public class ProdutosLocal
    {
        /// <summary>
        /// id and idProdutos are two separate ints; neither is derived from the other.
        /// </summary>
        public int id { get; set; }
        public int idProdutos { get; set; }
        public bool usaIDU { get; set; }
        public string objetoSerializado { get; set; }
        public string codigo { get; set; }
        public string descricao { get; set; }
        public string codigoEAN { get; set; }
        public string codigoEANTributado { get; set; }
        public string codigoUnidade { get; set; }
        public string unidadeEstoque { get; set; }
        public string codigoUnidadeTributada { get; set; }
        public string codigoFornecedor { get; set; }
        public string descricaoFornecedor { get; set; }
        public string codigoNCM { get; set; }
        /// <summary>
        /// This is nullable so a product without a supplier id can be told apart from id 0.
        /// </summary>
        public int? idFornecedores { get; set; }
        public decimal quantidadeUnidadeEstoque { get; set; }
        public decimal quantidadeUnidadeEntrada { get; set; }
        public string iat { get; set; }
        public string ippt { get; set; }
        /// <summary>
        /// These two decimal-place counts are plain ints with no range check here.
        /// </summary>
        public int casasDecimaisQuantidade { get; set; }
        public int casasDecimaisValor { get; set; }
        public int idCategoriasPagamento { get; set; }
        /// <summary>
        /// Null means no value was given, not a rate of zero.
        /// </summary>
        public decimal? impostoIBPT { get; set; }
        public decimal valorCusto { get; set; }
        public decimal comissao { get; set; }
        public decimal descontoMaximo { get; set; }
        public int idTipoProduto { get; set; }
        public string codigoSituacaoTributariaECF { get; set; }
        /// <summary>
        /// These two are nullable ints rather than bools, so null, 0 and other values are all
        /// distinct states.
        /// </summary>
        public int? padraoComposicao { get; set; }
        public int? impNaoFiscal { get; set; }
        public bool naoImprimirCupom { get; set; }
        public bool permiteAlterarPreco { get; set; }
        public bool naoMudarPrecoProd { get; set; }
        public bool usaBalanca { get; set; }
        /// <summary>
        /// valorVenda, valorAtacado and valorPromocional are stored independently, and none is
        /// chosen or computed here.
        /// </summary>
        public decimal valorVenda { get; set; }
        public decimal valorAtacado { get; set; }
        public decimal valorPromocional { get; set; }
        public int? idDepartamentos { get; set; }
        public int? idCategorias { get; set; }
        public bool gerarEtiqueta { get; set; }
        public bool gerarICMSST { get; set; }
        public decimal? aliquotaIPI { get; set; }
        public int idSituacaoTributariaIPI { get; set; }
        public string classeEnquadramento { get; set; }
        public string codigoEnquadramentoLegal { get; set; }
        public string codigoSeloControle { get; set; }
        /// <summary>
        /// Each ICMS/ICMSST/IPI/ISSQN rate and base reduction below is a nullable decimal, so unset
        /// stays null instead of 0.
        /// </summary>
        public decimal? aliquotaICMS { get; set; }
        public decimal? aliquotaICMSST { get; set; }
        public decimal? aliquotaAplicadaCalcCred { get; set; }
        public int idOrigemICMS { get; set; }
        public int? codigoModalidadeBaseCalculoICMS { get; set; }
        public int? codigoModalidadeBaseCalculoICMSST { get; set; }
        public int? codigoMotivoDesoneracao { get; set; }
        public decimal? aliuqotaNFEntrada { get; set; }
        public decimal? reducaoBaseCalculo { get; set; }
        public decimal? reducaoBaseCalculoST { get; set; }
        public decimal? margemValorAdicICMSST { get; set; }
        public decimal? baseCalculoOperacaoPropria { get; set; }
        public int? codigoRegimeTributarioProd { get; set; }
        public string codigoSituacaoTributariaICMS { get; set; }
        public decimal? aliquotaISSQN { get; set; }
        public string codigoTributacaoISSQN { get; set; }
        public int? codigoServicosISSQN { get; set; }
        /// <summary>
        /// DateTimeOffset keeps the UTC offset along with the time, and null means the value was
        /// never set.
        /// </summary>
        public DateTimeOffset? dataUltUpdate { get; set; }
        public string descricaoAlternativa { get; set; }
        public bool inativo { get; set; }
        public int? idPlanos { get; set; }
        public bool pedirValidade { get; set; }
        public bool comNota { get; set; }
        public bool pedirComposicao { get; set; }
        /// <summary>
        /// Each of these per-size prices is a non-nullable decimal, so an unset price reads as 0.
        /// </summary>
        public decimal precoB { get; set; }
        public decimal precoP { get; set; }
        public decimal precoM { get; set; }
        public decimal precoG { get; set; }
        public decimal precoF { get; set; }
        public decimal precoGG { get; set; }
        public decimal precoMini { get; set; }

        public int? idPontoVenda { get; set; }
        /// <summary>
        /// This is a free-form string; its format isn't parsed here.
        /// </summary>
        public string diasUsaProd { get; set; }
        public string codigoRef { get; set; }
        public string cest { get; set; }
        public string infoForn { get; set; }
        public bool materiaPrima { get; set; }
        public int? idTamanhos { get; set; }
        public int? idCores { get; set; }
        public bool naoContabilizarNoAcrescimo { get; set; }

    }
}
