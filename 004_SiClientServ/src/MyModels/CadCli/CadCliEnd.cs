/*
 * One address of a customer; idPessoa ties it to the customer, and idEnd, a string, identifies the
 * address itself.
 */
namespace SiClientServ.MyModels.CadCli
{
    public class CadCliEnd
    {
        public string idEnd { get; set; }
        public int idPessoa { get; set; }
        public string cep { get; set; }
        public string logradouro { get; set; }
        public string numero { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
    }
}
