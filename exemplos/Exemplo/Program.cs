// The libraries as their callers use them: log in, then sync the products into the local store.
// dotnet run --project exemplos/Exemplo -- http://127.0.0.1:5080/ [usuario senha]
using CydaVan.Helpers;
using CydaVan.LocalModels;
using FentaNia.Exceptions;
using SiClientServ.Helpers;
using SiDadosServ;
using SiDadosServ.Services;

string pasta = Path.Combine(Path.GetTempPath(), "SiMemoCashExemplo");
Directory.CreateDirectory(pasta);
// The folder is created first, and then the local platform is started on it.
XamarinPlataforma.PlataformaLocal.Iniciar(pasta);

ConfigAcessoDados.nomeServidorCurrent = "exemplo";
ConfigAcessoDados.ConfigPrincLocalCurrent = new ConfigPrincLocal { nomeServidor = "exemplo", enderecoServidor = args[0], tamPag = 50 };

try
{
    // User and password come from args only when both are given; otherwise admin and 1234 are
    // used.
    var usuario = await LoginService.LoginAsync(args.Length > 2 ? args[1] : "admin", args.Length > 2 ? args[2] : "1234");
    Console.WriteLine("Usuário: " + usuario.usuario + " (" + string.Join(", ", usuario.perfis.Select(it => it.valor)) + ")");
}
catch (MsgValidacaoException ex)
{
    // A refused login prints its title and message, and the program ends with exit code 1.
    Console.WriteLine(ex.titulo + ": " + ex.msg);
    return 1;
}

var conn = await UtilLocal.GetConnAsync();
var produtos = await DicService.GetProdCompletoSinc(UtilDatasCliServ.GetDataMinima());
// Rows are tagged with the server name before insert, since the local tables keep each server's
// rows apart by it.
produtos.ForEach(it => it.nomeServidor = "exemplo");
// This server's old rows are deleted first, so running the sync again does not duplicate products.
await conn.ExecuteAsync("delete from ProdutosLocal where nomeservidor=?", "exemplo");
await conn.InsertAllAsync(produtos);

foreach (var p in await conn.Table<ProdutosLocal>().Where(it => it.nomeServidor == "exemplo").ToListAsync())
{
    Console.WriteLine($"{p.codigo,-6} {p.descricao,-24} {p.valorVenda,8:0.00}");
}
return 0;
