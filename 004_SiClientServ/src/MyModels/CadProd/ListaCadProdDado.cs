/*
 * A page of simplified products, built on the paging base ListaModelBase.
 */
using System.Collections.Generic;

namespace SiClientServ.MyModels.CadProd
{
    public class ListaCadProdDado : ListaModelBase
    {
        public List<CadProdSimplificadoDado> listaProdutos { get; set; }
    }
}
