/*
 * A parameter bag with no behaviour. verbo starts as "get" unless it is set, and tipo and
 * tipoCelula carry Type objects.
 */
using SiClientServ.Interfaces;
using System;

namespace SiClientServ.MyModels
{
    public class ParamPageDado
    {
        public string nomeDic { get; set; }
        public string queryApi { get; set; }
        public IServico servico { get; set; }
        public string verbo { get; set; } = "get";

        public Type tipo { get; set; }
        public Type tipoCelula { get; set; }

    }
}
