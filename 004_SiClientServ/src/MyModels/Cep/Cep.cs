/*
 * A postal code with its street, district, city and state.
 */
namespace SiClientServ.MyModels.Cep
{
    public class Cep
    {
        public string cep { get; set; }
        public string logradouro { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
    }
}
