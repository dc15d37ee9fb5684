/*
 * A department showcase block; listaDepartamentos is not initialised and starts null.
 */
using System.Collections.Generic;

namespace SiClientServ.MyModels
{
    public class VitrineDeptDado
    {
        public List<ChaveValorDado> listaDepartamentos { get; set; }
        public string descricao { get; set; }
        public string cor { get; set; }
    }
}
