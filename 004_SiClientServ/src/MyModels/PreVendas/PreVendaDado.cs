/*
 * A flat pre-sale summary with no behaviour. total, desconto and acrescimo are stored
 * independently, and nothing here derives one from the others. situacao/corSituacao and
 * status/idStatus are separate fields.
 */
using System;

namespace SiClientServ.MyModels.PreVendas
{
    public class PreVendaDado
    {
        public long id { get; set; }
        public DateTime data { get; set; }
        public string situacao { get; set; }
       
        public decimal total { get; set; }
        public decimal desconto { get; set; }
        public decimal acrescimo { get; set; }
        public string cliente { get; set; }
        public string vendedor { get; set; }
        public string referencia { get; set; }
        public string obs { get; set; }
        public string status { get; set; }
        public int idStatus { get; set; }
        public string corSituacao { get; set; }

    }

}
