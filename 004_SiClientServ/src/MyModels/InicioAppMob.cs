/*
 * A flat startup data carrier with no behaviour. docEmpresa is a long, and imgEmpresa holds raw
 * bytes.
 */
namespace SiClientServ.MyModels
{
    public class InicioAppMob
    {
        public int id { get; set; }
        public string pontoVenda { get; set; }
        public string ecf { get; set; }
        public string parametrosGerais { get; set; }
        public string empresa { get; set; }
        public string nomeEmpresa { get; set; }
        public long docEmpresa { get; set; }
        public string apelidoEmpresa { get; set; }
        public byte[] imgEmpresa { get; set; }
        public string usuarios { get; set; }
    }
    
}
