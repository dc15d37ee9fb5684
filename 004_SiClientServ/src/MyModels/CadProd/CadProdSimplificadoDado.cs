/*
 * A product reduced to id, code, description and sale price.
 */
namespace SiClientServ.MyModels.CadProd
{
    public class CadProdSimplificadoDado
    {
        public int id { get; set; }
        public string codigo { get; set; }
        public string descricao { get; set; }
        public decimal valorVenda { get; set; }
    }
}
