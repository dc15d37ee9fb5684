/*
 * Holds just an integer id, nothing more.
 */
namespace SiClientServ.MyModels.InicioApp
{
    public class PontoVendaDado
    {
        public int id { get; set; }
    }
}
