/*
 * A base for list screens. Its three ChaveValorDado lists start null, and listaItens is typed
 * object, so it can hold any list.
 */
using SiClientServ.MyModels.PreVendaOrcamento;
using System.Collections.Generic;

namespace SiClientServ.MyModels
{
    public class ListaModelBase
    {
        public List<ChaveValorDado> organizar { get; set; }
        public List<ChaveValorDado> filtrar { get; set; }
        public List<ChaveValorDado> totais { get; set; }
        public object listaItens { get; set; }
        public bool podeBuscar { get; set; }

        public int totItens { get; set; }
    }
}
