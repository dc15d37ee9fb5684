/*
 * Adds the product list and header texts to the inherited sort, filter and totals lists.
 */
using System.Collections.Generic;

namespace SiClientServ.MyModels.VitrineProd
{
    public class VitrineProdDado : ListaModelBase
    {
        public List<InfoProdVitrineDado> listaProdutos { get; set; }
        public string descricao { get; set; }
        public string cor { get; set; }
    }
}
