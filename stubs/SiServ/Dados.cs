// Stand-in for the company's HTTP server: the data it keeps in memory, seeded from dados.json.
using Newtonsoft.Json;
using SiClientServ.MyModels;
using SiClientServ.MyModels.CadCli;
using SiClientServ.MyModels.Cep;
using SiClientServ.MyModels.InicioApp;
using SiClientServ.MyModels.Permissoes;
using SiClientServ.MyModels.PreVendaOrcamento;
using SiClientServ.MyModels.PreVendas;
using SiClientServ.MyModels.ProdPesLocal;
using SiClientServ.MyModels.VitrineProd;

namespace SiServ
{
    public class Dados
    {
        public EmpresasDado empresa { get; set; }
        public long docEmpresa { get; set; }
        public string apelidoEmpresa { get; set; }
        public PontoVendaDado pontoVenda { get; set; }
        public ECFDado ecf { get; set; }
        public ParametrosGeraisDado parametrosGerais { get; set; }
        public List<UsuarioLoginDado> usuarios { get; set; }
        public List<PermissaoDado> permissoes { get; set; }
        public List<Cep> ceps { get; set; }
        public List<ChaveValorDado> departamentos { get; set; }
        public List<ProdutosLocal> produtos { get; set; }
        public List<ImgProdVitrineDado> imagens { get; set; }
        /// <summary>
        /// Named dictionaries ("Pessoa", "Composicoes"); data1 is when an entry last changed.
        /// </summary>
        public Dictionary<string, List<ChaveValorDado>> dicionarios { get; set; }

        public List<CadCliGeral> clientes { get; } = new List<CadCliGeral>();
        public List<CadCliEnd> enderecos { get; } = new List<CadCliEnd>();
        public List<PreOrcaDado> orcamentos { get; } = new List<PreOrcaDado>();
        public List<PreVendaServ> preVendas { get; } = new List<PreVendaServ>();
        public Dictionary<int, int> vistos { get; } = new Dictionary<int, int>();
        public Dictionary<int, int> curtidos { get; } = new Dictionary<int, int>();

        private long ultimoId = 1000;

        public long NovoId()
        {
            return ++ultimoId;
        }

        /// <summary>
        /// What the seed leaves undated counts as changed at start, so a first sync brings it.
        /// </summary>
        public static Dados Carregar(string arquivo)
        {
            Dados d = JsonConvert.DeserializeObject<Dados>(File.ReadAllText(arquivo));
            foreach (ProdutosLocal p in d.produtos)
            {
                p.id = p.idProdutos;
                p.dataUltUpdate ??= DateTimeOffset.Now;
            }
            foreach (ChaveValorDado e in d.dicionarios.Values.SelectMany(it => it).Where(it => it.data1 == default))
            {
                e.data1 = DateTime.Now;
            }
            return d;
        }
    }

    /// <summary>
    /// A pre-sale: saved whole (PostPreOrcaDado), or a table opened by its reference and filled
    /// item by item.
    /// </summary>
    public class PreVendaServ : PreOrcaDado
    {
        public string referencia { get; set; }
        public int idECF { get; set; }
        public int idVend { get; set; }
        public string nomeVend { get; set; }
        public DateTime data { get; set; }
        public List<ItemMesaDado> itensMesa { get; set; } = new List<ItemMesaDado>();
    }
}
