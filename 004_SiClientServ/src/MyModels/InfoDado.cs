/*
 * A data holder with one key/value entry list. The constructor creates listaEntradas so a new
 * instance starts with an empty list instead of null.
 */
using System.Collections.Generic;

namespace SiClientServ.MyModels
{
    public class InfoDado
    {
        public InfoDado()
        {
            listaEntradas = new List<ChaveValorDado>();
        }
        public int id { get; set; }
        public int posicoAtual { get; set; }
        public int acao { get; set; }
        public string teclado { get; set; }
        public string digitado { get; set; }
        public int entradaAtual { get; set; }
        public string mesa { get; set; }
        public bool ocupado { get; set; }
        public bool aberta { get; set; }

        public List<ChaveValorDado> listaEntradas { get; set; }
    }
}
