/*
 * A plain record; id is a string, while idPreVenda is a long.
 */
namespace SiClientServ.MyModels.PreVendas
{
    public class NumeroPrevendaDado
    {
        public string id { get; set; }
        public long idPreVenda { get; set; }
        public string cor { get; set; }
    }
}
