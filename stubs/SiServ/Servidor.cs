// Stand-in for the company's HTTP server: every path the services of 002_SiDadosServ call,
// computed from the request and the data in memory. A refusal is a 200 carrying an
// ErroValidacaoDado with titulo "v"; an unknown id gives an empty body.
using System.Globalization;
using System.Text;
using FentaNia;
using FentaNia.Helpers;
using Newtonsoft.Json;
using SiClientServ.MyModels;
using SiClientServ.MyModels.CadCli;
using SiClientServ.MyModels.CadProd;
using SiClientServ.MyModels.Pessoa;
using SiClientServ.MyModels.PreVendaOrcamento;
using SiClientServ.MyModels.PreVendas;
using SiClientServ.MyModels.ProdPesLocal;
using SiClientServ.MyModels.VitrineProd;
using SiClientServ.Validations.CadCli;
using SiClientServ.Validations.CadProd;
using SiClientServ.Validations.PreVenda;

namespace SiServ
{
    public static class Servidor
    {
        /// <summary>
        /// Options: --urls, --dados (seed file, dados.json beside the program by default) and
        /// --pastaImpressao (where the printers' files go, the working folder by default).
        /// </summary>
        public static WebApplication Criar(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            Dados d = Dados.Carregar(app.Configuration["dados"] ?? Path.Combine(AppContext.BaseDirectory, "dados.json"));
            string pastaImpressao = app.Configuration["pastaImpressao"] ?? Directory.GetCurrentDirectory();

            #region Login
            app.MapPost("api/Login/Login", async (HttpRequest r) =>
            {
                var login = await Ler<UsuarioLoginDado>(r);
                lock (d)
                {
                    var u = d.usuarios.FirstOrDefault(it => it.usuario == login?.usuario && it.senha == login?.senha);
                    return u == null ? Recusa("Usuário ou senha inválidos") : Json(SemSenha(u));
                }
            });
            app.MapGet("api/Login/GetListaUsuarios", (string valor, int skip = 0, int take = 0) =>
            {
                lock (d) return Json(Pagina(d.usuarios.Where(it => Contem(it.usuario, valor)).Select(SemSenha), skip, take));
            });
            app.MapGet("api/Login/GetPermissoes", (string valor, int skip = 0, int take = 0) =>
            {
                lock (d) return Json(Pagina(d.permissoes.Where(it => Contem(it.descricao, valor)), skip, take));
            });
            #endregion

            #region CadCli
            app.MapGet("api/CadCli/VerificarDado", (int verificacao, string dado) =>
            {
                lock (d)
                {
                    if (verificacao == 1 && long.TryParse(dado.ExtrairNumeros(), out long doc) && d.clientes.Any(it => it.docPessoa == doc))
                        return Recusa("CPF/CNPJ já cadastrado");
                    if (verificacao == 2 && d.clientes.Any(it => string.Equals(it.email, dado, StringComparison.OrdinalIgnoreCase)))
                        return Recusa("E-mail já cadastrado");
                    return Json(true);
                }
            });
            app.MapGet("api/CadCli/GetCadCli", (int id) =>
            {
                lock (d) return Json(SemSenha(d.clientes.FirstOrDefault(it => it.idPessoa == id)));
            });
            app.MapPost("api/CadCli/PostCadCliGeral", async (HttpRequest r) =>
            {
                var ficha = await Ler<CadCliGeral>(r);
                lock (d)
                {
                    string msg = UtilCadCli.ValidarCadCliGeral(ficha);
                    if (msg != "")
                        return Recusa(msg);
                    if (ficha.idPessoa == 0)
                    {
                        ficha.idPessoa = (int)d.NovoId();
                        d.clientes.Add(ficha);
                        return Json(SemSenha(ficha));
                    }
                    var cli = d.clientes.FirstOrDefault(it => it.idPessoa == ficha.idPessoa);
                    if (cli == null)
                        return Recusa("Cliente não localizado");
                    cli.docPessoa = ficha.docPessoa;
                    cli.pessoaJuridica = ficha.pessoaJuridica;
                    cli.nome = ficha.nome;
                    cli.email = ficha.email;
                    return Json(SemSenha(cli));
                }
            });
            app.MapGet("api/CadCli/GetEnds", (int id) =>
            {
                lock (d) return Json(d.enderecos.Where(it => it.idPessoa == id).ToList());
            });
            app.MapPost("api/CadCli/PostCadCliEnd", async (HttpRequest r) =>
            {
                var end = await Ler<CadCliEnd>(r);
                lock (d)
                {
                    string msg = UtilCadCli.ValidarCadCliEnd(end);
                    if (!d.clientes.Any(it => it.idPessoa == end.idPessoa))
                        msg += "Cliente não localizado\n";
                    if (msg != "")
                        return Recusa(msg);
                    if (string.IsNullOrEmpty(end.idEnd))
                        end.idEnd = d.NovoId().ToString();
                    else
                        d.enderecos.RemoveAll(it => it.idEnd == end.idEnd);
                    d.enderecos.Add(end);
                    return Json(end);
                }
            });
            app.MapDelete("api/CadCli/DelCadCliEnd", (int idPessoa, string idEnd) =>
            {
                lock (d) return Json(d.enderecos.RemoveAll(it => it.idPessoa == idPessoa && it.idEnd == idEnd) > 0);
            });
            app.MapPost("api/CadCli/Login", async (HttpRequest r) =>
            {
                var login = await Ler<UsuarioLoginDado>(r);
                lock (d)
                {
                    var cli = d.clientes.FirstOrDefault(it => string.Equals(it.email, login?.usuario, StringComparison.OrdinalIgnoreCase) && it.senha == login?.senha);
                    if (cli == null)
                        return Recusa("E-mail ou senha inválidos");
                    return Json(new UsuarioLoginDado { usuario = cli.email, perfis = new List<ChaveValorDado> { new ChaveValorDado { id = cli.idPessoa, chave = cli.idPessoa.ToString(), valor = "Cliente" } } });
                }
            });
            app.MapPost("api/CadCli/AlterarSenha", async (HttpRequest r) =>
            {
                var alterar = await Ler<AlterarSenhaDado>(r);
                lock (d)
                {
                    var cli = d.clientes.FirstOrDefault(it => it.idPessoa == alterar.idPessoa);
                    if (cli == null || cli.senha != alterar.senhaAtual)
                        return Recusa("Senha atual não confere");
                    if (string.IsNullOrEmpty(alterar.novaSenha) || alterar.novaSenha != alterar.confirmaSenha)
                        return Recusa("Informe senha e confirnma senha iguais");
                    cli.senha = alterar.novaSenha;
                    cli.confSenha = alterar.novaSenha;
                    return Json(true);
                }
            });
            #endregion

            app.MapGet("api/Cep/GetCep", (string cep) =>
            {
                lock (d) return Json(d.ceps.FirstOrDefault(it => it.cep == cep.ExtrairNumeros()));
            });

            #region CadProd
            app.MapPost("api/CadProd/GetProd", async (HttpRequest r, string depts, string valor, int take = 0, int skip = 0, int orderby = 0) =>
            {
                var filtros = await Ler<List<ChaveValorDado>>(r);
                lock (d)
                {
                    var achados = Pesquisar(d, valor, depts, orderby, filtros);
                    return Json(new ListaCadProdDado { totItens = achados.Count, listaProdutos = Pagina(achados, skip, take).Select(Simplificado).ToList() });
                }
            });
            app.MapGet("api/CadProd/GetProximoCodigoProduto", () =>
            {
                lock (d) return Json(ProximoCodigo(d));
            });
            app.MapPost("api/CadProd/PostCadProdSimplificado", async (HttpRequest r) =>
            {
                var ficha = await Ler<CadProdSimplificadoDado>(r);
                lock (d)
                {
                    string msg = UtilCadProd.ValidarCadProdSimplificado(ficha);
                    if (msg != "")
                        return Recusa(msg);
                    var prod = d.produtos.FirstOrDefault(it => it.idProdutos == ficha.id);
                    if (ficha.id == 0)
                    {
                        int id = d.produtos.Select(it => it.idProdutos).DefaultIfEmpty().Max() + 1;
                        prod = new ProdutosLocal { id = id, idProdutos = id };
                        d.produtos.Add(prod);
                    }
                    else if (prod == null)
                        return Recusa(Constantes.MSG_PROD_NAO_ENCONTRADO);
                    prod.codigo = string.IsNullOrEmpty(ficha.codigo) ? (prod.codigo ?? ProximoCodigo(d).ToString()) : ficha.codigo;
                    prod.descricao = ficha.descricao;
                    prod.valorVenda = ficha.valorVenda;
                    prod.dataUltUpdate = DateTimeOffset.Now;
                    return Json(Simplificado(prod));
                }
            });
            app.MapGet("api/CadProd/GetCadProdSimplificado", (int id) =>
            {
                lock (d)
                {
                    var prod = d.produtos.FirstOrDefault(it => it.idProdutos == id);
                    return Json(prod == null ? null : Simplificado(prod));
                }
            });
            #endregion

            #region Dicionários
            app.MapGet("api/DicSinc/GetProdCompletoSinc", (DateTime data, int skip = 0, int take = 0) =>
            {
                lock (d) return Json(Pagina(d.produtos.Where(it => it.dataUltUpdate >= data).OrderBy(it => it.idProdutos), skip, take));
            });
            app.MapGet("api/DicSinc/{api}", (string api, DateTime data, int skip = 0, int take = 0) =>
            {
                lock (d) return Json(Pagina(Dicionario(d, api).Where(it => it.data1 >= data), skip, take));
            });
            app.MapGet("api/Dic/{api}", (string api, string valor, int skip = 0, int take = 0) =>
            {
                lock (d) return Json(Pagina(Dicionario(d, api).Where(it => Contem(it.valor, valor)), skip, take));
            });
            app.MapPost("api/Dic/{api}", async (HttpRequest r, string api) =>
            {
                var ficha = await Ler<ChaveValorDado>(r);
                lock (d)
                {
                    var lista = Dicionario(d, api);
                    if (ficha.id == 0)
                        ficha.id = (int)d.NovoId();
                    else
                        lista.RemoveAll(it => it.id == ficha.id);
                    ficha.data1 = DateTime.Now;
                    lista.Add(ficha);
                    return Json(ficha);
                }
            });
            #endregion

            app.MapGet("api/util", (HttpRequest r) =>
            {
                if (!r.Query.ContainsKey("GetInicioAppMob"))
                    return Results.NotFound();
                lock (d)
                {
                    return Json(new List<InicioAppMob> { new InicioAppMob {
                        id = d.empresa.id,
                        pontoVenda = JsonConvert.SerializeObject(d.pontoVenda),
                        ecf = JsonConvert.SerializeObject(d.ecf),
                        parametrosGerais = JsonConvert.SerializeObject(d.parametrosGerais),
                        empresa = JsonConvert.SerializeObject(d.empresa),
                        nomeEmpresa = d.empresa.nome,
                        docEmpresa = d.docEmpresa,
                        apelidoEmpresa = d.apelidoEmpresa,
                        usuarios = JsonConvert.SerializeObject(d.usuarios.Select(SemSenha))
                    } });
                }
            });

            #region Orçamentos e pré-vendas
            app.MapGet("api/Orcamentos/GetPreOrcaDado", (long id) =>
            {
                lock (d) return Json(d.orcamentos.FirstOrDefault(it => it.id == id));
            });
            app.MapPost("api/Orcamentos/PostPreOrcaDado", async (HttpRequest r) =>
            {
                var ficha = await Ler<PreOrcaDado>(r);
                lock (d) return Salvar(d, d.orcamentos, ficha);
            });
            app.MapGet("api/PreVendas/GetPreOrcaDado", (long id) =>
            {
                lock (d) return Json(d.preVendas.FirstOrDefault(it => it.id == id));
            });
            app.MapPost("api/PreVendas/PostPreOrcaDado", async (HttpRequest r) =>
            {
                var ficha = await Ler<PreVendaServ>(r);
                lock (d)
                {
                    ficha.data = DateTime.Now;
                    return Salvar(d, d.preVendas, ficha);
                }
            });
            app.MapMethods("api/PreVendas/GetPreVendas", new[] { "GET", "POST" }, async (HttpRequest r, string valor, int? idECF, int take = 0, int skip = 0) =>
            {
                var filtros = HttpMethods.IsPost(r.Method) ? await Ler<List<ChaveValorDado>>(r) : null;
                lock (d)
                {
                    var achados = d.preVendas.Where(it => idECF == null || it.idECF == idECF).Select(it => new PreVendaDado
                    {
                        id = it.id,
                        data = it.data,
                        situacao = it.referencia == null ? "Salva" : "Mesa aberta",
                        total = it.tot,
                        desconto = it.desconto,
                        acrescimo = it.acrescimo,
                        cliente = d.clientes.FirstOrDefault(c => c.idPessoa == it.idCli)?.nome,
                        vendedor = it.nomeVend,
                        referencia = it.referencia
                    }).Where(it => Contem(it.referencia + " " + it.cliente + " " + it.vendedor, valor) && Filtrar(it, filtros)).ToList();
                    return Json(new ListaModelBase { totItens = achados.Count, listaItens = Pagina(achados, skip, take) });
                }
            });
            app.MapGet("api/PessoaConta/GetPessoaConta", (int idPessoa) =>
            {
                lock (d)
                {
                    var cli = d.clientes.FirstOrDefault(it => it.idPessoa == idPessoa);
                    return Json(cli == null ? null : new PessoaContaDado { idPessoa = idPessoa, nome = cli.nome, total = d.preVendas.Where(it => it.idCli == idPessoa).Sum(it => it.tot) });
                }
            });
            #endregion

            #region Mesas
            app.MapGet("api/PreVendas/GetNumeroPrevendaDado", (int? idECF) =>
            {
                lock (d) return Json(Mesas(d, idECF).Select(it => new NumeroPrevendaDado { id = it.referencia, idPreVenda = it.id, cor = "Red" }).ToList());
            });
            app.MapGet("api/PreVendas/GetPreVendasByReferecia", (string referencia, int? idECF) =>
            {
                lock (d)
                {
                    return Json(Mesas(d, idECF).Where(it => it.referencia == referencia).Select(it => new MesaDado
                    {
                        idPreVenda = it.id,
                        nomeReferencia = it.referencia,
                        ValorTotalLiquido = it.tot,
                        idVend = it.idVend,
                        nomeVend = it.nomeVend,
                        lista = it.itensMesa
                    }).ToList());
                }
            });
            app.MapPost("api/PreVendas/AddItemMesaDado", async (HttpRequest r) =>
            {
                var item = await Ler<ItemMesaDado>(r);
                lock (d)
                {
                    string msg = UtilPreVenda.ValidarItemMesa(item);
                    if (msg != "")
                        return Recusa(msg);
                    var prod = d.produtos.FirstOrDefault(it => it.idProdutos == item.idProdutos);
                    if (prod == null)
                        return Recusa(Constantes.MSG_PROD_NAO_ENCONTRADO);
                    var mesa = Mesa(d, item.referencia) ?? AbrirMesa(d, item.referencia, item.idECF);
                    if (item.idVend > 0)
                    {
                        mesa.idVend = item.idVend;
                        mesa.nomeVend = Dicionario(d, "Pessoa").FirstOrDefault(it => it.idInfo == item.idVend)?.valor;
                    }
                    AdicionarItem(d, mesa, item, prod);
                    return Json(item);
                }
            });
            app.MapPost("api/PreVendas/PostDelItemMesaDado", async (HttpRequest r) =>
            {
                var del = await Ler<DeleteMesa>(r);
                lock (d)
                {
                    string msg = UtilPreVenda.ValidarRemoveItemMesa(del);
                    if (msg != "")
                        return Recusa(msg);
                    var mesa = d.preVendas.FirstOrDefault(it => it.id == del.idPreVenda);
                    var item = mesa?.itensMesa.FirstOrDefault(it => it.idItensPreVenda == del.idItensPreVenda);
                    if (item == null)
                        return Recusa("Item da pré-venda não localizado");
                    mesa.itensMesa.Remove(item);
                    Totalizar(mesa);
                    return Json(true);
                }
            });
            app.MapGet("api/PreVendas/GetDelMesaDado", (long idPreVenda) =>
            {
                lock (d)
                {
                    if (d.preVendas.RemoveAll(it => it.id == idPreVenda && it.referencia != null) == 0)
                        return Recusa("Mesa não localizada");
                    return Json(true);
                }
            });
            app.MapGet("api/PreVendas/GetAlterarNomeMesa", (string nomeAtual, string nomeNovo) =>
            {
                lock (d)
                {
                    var mesa = Mesa(d, nomeAtual);
                    if (mesa == null)
                        return Recusa("Mesa não localizada");
                    if (string.IsNullOrEmpty(nomeNovo))
                        return Recusa(Constantes.MSG_INFORME_MESA);
                    if (Mesa(d, nomeNovo) != null)
                        return Recusa("Mesa " + nomeNovo + " já existe");
                    mesa.referencia = nomeNovo;
                    mesa.itensMesa.ForEach(it => it.referencia = nomeNovo);
                    return Results.Text(nomeNovo);
                }
            });
            #endregion

            #region Impressão
            app.MapGet("api/PreVendas/GetImprimirPreVenda", (long idPreVendas, int idImpNaoFiscal, int idEmp) =>
            {
                lock (d) return ImprimirPreVenda(d, pastaImpressao, idPreVendas, idImpNaoFiscal, "PRÉ-VENDA");
            });
            app.MapGet("api/PreVendas/GetReImprimirPreVendaCozinha", (long idPreVendas, int idImpNaoFiscal, int idEmp) =>
            {
                lock (d) return ImprimirPreVenda(d, pastaImpressao, idPreVendas, idImpNaoFiscal, "COZINHA - REIMPRESSÃO");
            });
            app.MapPost("api/PreVendas/PostImprimirPreVendasCozinha", async (HttpRequest r) =>
            {
                var itens = await Ler<List<ItemMesaDado>>(r);
                lock (d)
                {
                    if (itens == null || itens.Count == 0)
                        return Recusa(Constantes.MSG_SELECIONE_ITEM);
                    // Each product goes to its own kitchen printer (impNaoFiscal).
                    foreach (var grupo in itens.GroupBy(it => d.produtos.FirstOrDefault(p => p.idProdutos == it.idProdutos)?.impNaoFiscal ?? 0))
                    {
                        Imprimir(pastaImpressao, grupo.Key.ToString(), Listagem(d, "COZINHA", grupo.First().referencia, grupo));
                    }
                    foreach (var item in d.preVendas.SelectMany(it => it.itensMesa).Where(it => itens.Any(i => i.idItensPreVenda == it.idItensPreVenda)))
                    {
                        item.tagImp = 1;
                    }
                    return Json(true);
                }
            });
            #endregion

            #region MemoCash
            app.MapPost("api/MemoCash/PostMesa", async (HttpRequest r) =>
            {
                var entradas = await Ler<List<ChaveValorDado>>(r) ?? new List<ChaveValorDado>();
                lock (d)
                {
                    string referencia = entradas.FirstOrDefault(it => it.chave == "mesa")?.valor;
                    if (string.IsNullOrEmpty(referencia))
                        return Recusa(Constantes.MSG_INFORME_MESA);
                    var produtos = entradas.Where(it => it.chave == "produto").ToList();
                    if (produtos.Count == 0)
                        return Recusa("Inclua ao menos um item");
                    var ausente = produtos.FirstOrDefault(e => !d.produtos.Any(p => p.idProdutos == e.idInfo));
                    if (ausente != null)
                        return Recusa(Constantes.MSG_PROD_NAO_ENCONTRADO + ": " + ausente.valor);

                    var mesa = Mesa(d, referencia) ?? AbrirMesa(d, referencia, d.ecf.id);
                    var vendedor = entradas.FirstOrDefault(it => it.chave == "vendedor");
                    if (vendedor != null)
                    {
                        mesa.idVend = vendedor.idInfo;
                        mesa.nomeVend = vendedor.valor;
                    }
                    ItemMesaDado ultimo = null;
                    foreach (var entrada in entradas)
                    {
                        if (entrada.chave == "produto")
                        {
                            ultimo = new ItemMesaDado { idProdutos = entrada.idInfo, descricao = entrada.valor, quant = entrada.quant, valorUnitProd = entrada.total, idVend = mesa.idVend };
                            AdicionarItem(d, mesa, ultimo, d.produtos.First(p => p.idProdutos == entrada.idInfo));
                        }
                        else if (entrada.chave == "composicao" && ultimo != null)
                        {
                            ultimo.composicaoStr = string.IsNullOrEmpty(ultimo.composicaoStr) ? entrada.valor : ultimo.composicaoStr + ", " + entrada.valor;
                        }
                    }
                    return Json(true);
                }
            });
            app.MapGet("api/MemoCash/GetMesaAberta", (string referencia, string idPDV) =>
            {
                lock (d) return Json(Mesa(d, referencia) != null);
            });
            app.MapGet("api/MemoCash/GetImprimirMesa", (string referencia, int idPDV) =>
            {
                lock (d)
                {
                    var mesa = Mesa(d, referencia);
                    if (mesa == null)
                        return Recusa("Mesa não localizada");
                    Imprimir(pastaImpressao, "pdv" + idPDV, Listagem(d, "LISTAGEM", mesa.referencia, mesa.itensMesa));
                    return Json(true);
                }
            });
            #endregion

            #region Vitrine
            app.MapPost("api/VitrineProd/GetProd", async (HttpRequest r, string depts, string valor, int take = 0, int skip = 0, int orderby = 0) =>
            {
                var filtros = await Ler<List<ChaveValorDado>>(r);
                lock (d)
                {
                    var achados = Pesquisar(d, valor, depts, orderby, filtros);
                    return Json(new VitrineProdDado { totItens = achados.Count, listaProdutos = Pagina(achados, skip, take).Select(it => Vitrine(d, it)).ToList() });
                }
            });
            app.MapGet("api/VitrineProd/GetProdVitrine", (int tipoVitrine) =>
            {
                lock (d)
                {
                    var lista = new List<VitrineProdDado>();
                    if (tipoVitrine == 1)
                        lista.Add(new VitrineProdDado { descricao = "Novidades", listaProdutos = d.produtos.OrderByDescending(it => it.dataUltUpdate).Take(10).Select(it => Vitrine(d, it)).ToList() });
                    else if (tipoVitrine == 2)
                        lista.Add(new VitrineProdDado { descricao = "Mais vistos", listaProdutos = d.produtos.Where(it => d.vistos.ContainsKey(it.idProdutos)).OrderByDescending(it => d.vistos[it.idProdutos]).Take(10).Select(it => Vitrine(d, it)).ToList() });
                    return Json(lista);
                }
            });
            app.MapGet("api/VitrineProd/GetDeptVitrine", () =>
            {
                lock (d) return Json(new List<VitrineDeptDado> { new VitrineDeptDado { descricao = "Departamentos", listaDepartamentos = d.departamentos } });
            });
            app.MapGet("api/VitrineProd/GetProdImg", (string ids) =>
            {
                var lista = (ids ?? "").Split(',').Select(it => int.TryParse(it, out int id) ? id : 0).ToList();
                lock (d) return Json(d.imagens.Where(it => lista.Contains(it.idBase)).ToList());
            });
            app.MapGet("api/VitrineProd/GetProdId", (int id) =>
            {
                lock (d)
                {
                    var prod = d.produtos.FirstOrDefault(it => it.idProdutos == id);
                    return Json(prod == null ? null : Vitrine(d, prod));
                }
            });
            app.MapPost("api/VitrineProd/AddViewLike", async (HttpRequest r, int tipo) =>
            {
                int id = await Ler<int>(r);
                lock (d)
                {
                    if (!d.produtos.Any(it => it.idProdutos == id))
                        return Recusa(Constantes.MSG_PROD_NAO_ENCONTRADO);
                    var contagem = tipo == 1 ? d.vistos : tipo == 2 ? d.curtidos : null;
                    if (contagem == null)
                        return Recusa("Informe 1 (visualização) ou 2 (curtida)");
                    contagem[id] = contagem.GetValueOrDefault(id) + 1;
                    return Json(true);
                }
            });
            #endregion

            return app;
        }

        #region Apoio
        private static IResult Json(object o)
        {
            return Results.Text(o == null ? "" : JsonConvert.SerializeObject(o), "application/json");
        }

        private static IResult Recusa(string msg)
        {
            return Json(new ErroValidacaoDado { titulo = "v", erros = msg });
        }

        private static async Task<T> Ler<T>(HttpRequest r)
        {
            using var leitor = new StreamReader(r.Body);
            return JsonConvert.DeserializeObject<T>(await leitor.ReadToEndAsync());
        }

        /// <summary>
        /// skip counts pages of take rows; take 0 is the whole list, which has no second page.
        /// </summary>
        private static List<T> Pagina<T>(IEnumerable<T> lista, int skip, int take)
        {
            if (take > 0)
                return lista.Skip(skip * take).Take(take).ToList();
            return skip > 0 ? new List<T>() : lista.ToList();
        }

        private static bool Contem(string texto, string valor)
        {
            return string.IsNullOrEmpty(valor) || (texto ?? "").Contains(valor, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Each filter's chave names a field of the item, which must equal its valor.
        /// </summary>
        private static bool Filtrar(object item, List<ChaveValorDado> filtros)
        {
            return filtros == null || filtros.All(f =>
            {
                var campo = item.GetType().GetProperty(f.chave ?? "");
                return campo != null && string.Equals(Convert.ToString(campo.GetValue(item), CultureInfo.InvariantCulture), f.valor, StringComparison.OrdinalIgnoreCase);
            });
        }

        private static UsuarioLoginDado SemSenha(UsuarioLoginDado u)
        {
            return new UsuarioLoginDado { usuario = u.usuario, perfis = u.perfis };
        }

        private static CadCliGeral SemSenha(CadCliGeral c)
        {
            return c == null ? null : new CadCliGeral { idPessoa = c.idPessoa, docPessoa = c.docPessoa, pessoaJuridica = c.pessoaJuridica, nome = c.nome, email = c.email };
        }

        /// <summary>
        /// The dictionary an api names, less its Get/Post prefix and Sinc suffix.
        /// </summary>
        private static List<ChaveValorDado> Dicionario(Dados d, string api)
        {
            string nome = api.StartsWith("Get") || api.StartsWith("Post") ? api.Substring(api.StartsWith("Get") ? 3 : 4) : api;
            if (nome.EndsWith("Sinc"))
                nome = nome.Substring(0, nome.Length - 4);
            if (!d.dicionarios.ContainsKey(nome))
                d.dicionarios[nome] = new List<ChaveValorDado>();
            return d.dicionarios[nome];
        }

        private static List<ProdutosLocal> Pesquisar(Dados d, string valor, string depts, int orderby, List<ChaveValorDado> filtros)
        {
            var idsDept = Util.ExtrairValoresInt((depts ?? "").Replace(',', ';'));
            var achados = d.produtos.Where(it => !it.inativo && Contem(it.descricao, valor)
                && (idsDept.Count == 0 || idsDept.Contains(it.idDepartamentos ?? 0)) && Filtrar(it, filtros));
            achados = orderby == 1 ? achados.OrderBy(it => it.descricao) : orderby == 2 ? achados.OrderBy(it => it.valorVenda) : achados.OrderBy(it => it.idProdutos);
            return achados.ToList();
        }

        private static long ProximoCodigo(Dados d)
        {
            return d.produtos.Select(it => long.TryParse(it.codigo, out long c) ? c : 0).DefaultIfEmpty().Max() + 1;
        }

        private static CadProdSimplificadoDado Simplificado(ProdutosLocal p)
        {
            return new CadProdSimplificadoDado { id = p.idProdutos, codigo = p.codigo, descricao = p.descricao, valorVenda = p.valorVenda };
        }

        private static InfoProdVitrineDado Vitrine(Dados d, ProdutosLocal p)
        {
            var imagens = d.imagens.Where(it => it.idBase == p.idProdutos).ToList();
            return new InfoProdVitrineDado
            {
                id = p.idProdutos,
                idBase = p.idProdutos,
                codigo = p.codigo,
                descricao = p.descricao,
                descricaoLonga = p.descricaoAlternativa ?? p.descricao,
                valorSemDesconto = p.valorVenda,
                valor = p.valorVenda,
                imgId = imagens.FirstOrDefault()?.idImg,
                listaImagens = imagens
            };
        }

        /// <summary>
        /// Computes the totals, then validates as UtilPreOrca and UtilPreVenda do; a new record gets
        /// an id, a known one is replaced.
        /// </summary>
        private static IResult Salvar<T>(Dados d, List<T> lista, T ficha) where T : PreOrcaDado
        {
            ficha.listaItens ??= new List<ItemPreOrcaDado>();
            ficha.listaItens.ForEach(UtilPreOrca.AtualizarSubTotalItem);
            UtilPreOrca.AtualizarTotaisPreOrca(ficha);
            string msg = UtilPreOrca.ValidarPreOrcaDado(ficha) + string.Concat(ficha.listaItens.Select(UtilPreVenda.ValidarItemPreOrcaDado));
            if (!UtilPreOrca.ValidarDesconto(ficha))
                msg += UtilPreOrca.msgErro + "\n";
            if (msg != "")
                return Recusa(msg);
            if (ficha.id == 0)
                ficha.id = d.NovoId();
            else if (lista.RemoveAll(it => it.id == ficha.id) == 0)
                return Recusa("Registro não localizado");
            lista.Add(ficha);
            return Json(ficha);
        }

        private static IEnumerable<PreVendaServ> Mesas(Dados d, int? idECF)
        {
            return d.preVendas.Where(it => it.referencia != null && (idECF == null || it.idECF == idECF));
        }

        private static PreVendaServ Mesa(Dados d, string referencia)
        {
            return d.preVendas.FirstOrDefault(it => it.referencia != null && it.referencia == referencia);
        }

        private static PreVendaServ AbrirMesa(Dados d, string referencia, int idECF)
        {
            var mesa = new PreVendaServ { id = d.NovoId(), referencia = referencia, idECF = idECF, data = DateTime.Now, tipo = 1 };
            d.preVendas.Add(mesa);
            return mesa;
        }

        private static void AdicionarItem(Dados d, PreVendaServ mesa, ItemMesaDado item, ProdutosLocal prod)
        {
            item.idPreVenda = mesa.id;
            item.idItensPreVenda = (int)d.NovoId();
            item.referencia = mesa.referencia;
            item.idECF = mesa.idECF;
            if (string.IsNullOrEmpty(item.descricao))
                item.descricao = prod.descricao;
            if (item.valorUnitProd == 0)
                item.valorUnitProd = prod.valorVenda;
            mesa.itensMesa.Add(item);
            Totalizar(mesa);
            item.totLiquidoPreVenda = mesa.tot;
        }

        private static void Totalizar(PreVendaServ mesa)
        {
            mesa.quant = mesa.itensMesa.Sum(it => it.quant);
            mesa.subTot = mesa.itensMesa.Sum(it => Math.Round(it.quant * it.valorUnitProd, 2));
            mesa.tot = mesa.subTot + mesa.acrescimo - mesa.desconto;
        }

        private static IResult ImprimirPreVenda(Dados d, string pasta, long idPreVendas, int idImpNaoFiscal, string titulo)
        {
            var pre = d.preVendas.FirstOrDefault(it => it.id == idPreVendas);
            if (pre == null)
                return Recusa("Pré-venda não localizada");
            var itens = pre.referencia != null ? pre.itensMesa
                : pre.listaItens.Select(it => new ItemMesaDado { quant = it.quant, descricao = it.descricao, valorUnitProd = it.vUnit }).ToList();
            Imprimir(pasta, idImpNaoFiscal.ToString(), Listagem(d, titulo, pre.referencia ?? pre.id.ToString(), itens));
            return Json(true);
        }

        /// <summary>
        /// The text a non-fiscal printer gets: company, title, table, items and total.
        /// </summary>
        private static string Listagem(Dados d, string titulo, string referencia, IEnumerable<ItemMesaDado> itens)
        {
            var texto = new StringBuilder();
            texto.AppendLine(Util.CentralizaTexto(d.empresa.nome, 40));
            texto.AppendLine(Util.CentralizaTexto(titulo, 40));
            texto.AppendLine("Mesa: " + referencia);
            decimal total = 0;
            foreach (var item in itens)
            {
                decimal valor = Math.Round(item.quant * item.valorUnitProd, 2);
                total += valor;
                texto.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0:0.###} x {1,-24} {2,10:0.00}", item.quant, item.descricao, valor));
                if (!string.IsNullOrEmpty(item.composicaoStr))
                    texto.AppendLine("    " + item.composicaoStr);
            }
            texto.AppendLine(string.Format(CultureInfo.InvariantCulture, "Total: {0:0.00}", total));
            texto.AppendLine(new string('-', 40));
            return texto.ToString();
        }

        /// <summary>
        /// A printer is a device; here each one is a text file in the printing folder.
        /// </summary>
        private static void Imprimir(string pasta, string impressora, string texto)
        {
            File.AppendAllText(Path.Combine(pasta, "impressora-" + impressora + ".txt"), texto);
        }
        #endregion
    }
}
