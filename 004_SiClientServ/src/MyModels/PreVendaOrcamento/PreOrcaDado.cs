/*
 * Header fields sit beside the item list, and the constructor creates an empty list, so a new
 * record starts with an empty listaItens rather than null.
 */
using System.Collections.Generic;

namespace SiClientServ.MyModels.PreVendaOrcamento
{
    /// <summary>
    /// A quote or pre-sale with its items; UtilPreOrca keeps the header totals.
    /// </summary>
    public class PreOrcaDado
    {
        public PreOrcaDado()
        {
            listaItens = new List<ItemPreOrcaDado>();
        }
        public long id { get; set; }
        public int tipo { get; set; }
        /// <summary>
        /// idCli is nullable, so a record may have no customer.
        /// </summary>
        public int? idCli { get; set; }
        public int parcelas { get; set; }
        public decimal quant { get; set; }
        public decimal subTot { get; set; }
        public decimal acrescimo { get; set; }
        public decimal desconto { get; set; }
        public decimal tot { get; set; }

        public List<ItemPreOrcaDado> listaItens { get; set; }
    }
}
