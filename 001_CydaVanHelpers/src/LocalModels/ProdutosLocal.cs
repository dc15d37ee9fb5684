namespace CydaVan.LocalModels
{
    /// <summary>
    /// The product row as kept locally for one server, with how often it was used here.
    /// </summary>
    public class ProdutosLocal : SiClientServ.MyModels.ProdPesLocal.ProdutosLocal
    {
        public string nomeServidor { get; set; }
        public int acessos { get; set; }
    }
}
