/*
 * The plain request shape that ValidarRemoveItemMesa checks.
 */
namespace SiClientServ.MyModels.PreVendas
{
    public class DeleteMesa
    {
        public long idPreVenda { get; set; }
        public int idItensPreVenda { get; set; }
        public string motivo { get; set; }
        public string usuario { get; set; }
    }
}
