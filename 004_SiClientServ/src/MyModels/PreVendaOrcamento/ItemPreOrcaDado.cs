/*
 * One line of a quote or pre-sale, with its own additions, discount and total; quant is decimal,
 * so it allows fractions.
 */
namespace SiClientServ.MyModels.PreVendaOrcamento
{
    public class ItemPreOrcaDado
    {
        public string codigo { get; set; }
        public string descricao { get; set; }
        public decimal quant { get; set; }
        public decimal vUnit { get; set; }
        public decimal acrescimo { get; set; }
        public decimal desconto { get; set; }
        public decimal tot { get; set; }
    }
}
