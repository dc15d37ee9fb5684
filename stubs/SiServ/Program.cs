// Stand-in for the company's HTTP server: start it with
// dotnet run --project stubs/SiServ --urls http://127.0.0.1:5080
SiServ.Servidor.Criar(args).Run();
