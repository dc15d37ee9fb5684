/*
 * The header of one table, with its items in lista. lista is not initialised, so it is null until
 * assigned.
 */
using System.Collections.Generic;

namespace SiClientServ.MyModels.PreVendas
{
    public class MesaDado
    {
        public long idPreVenda { get; set; }
        public string nomeReferencia { get; set; }
        public decimal ValorTotalLiquido { get; set; }
        public int idVend { get; set; }
        public string nomeVend { get; set; }
        public List<ItemMesaDado> lista { get; set; }
    }    
}
