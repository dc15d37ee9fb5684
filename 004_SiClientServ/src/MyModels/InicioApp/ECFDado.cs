/*
 * A record identified only by an integer id.
 */
namespace SiClientServ.MyModels.InicioApp
{
    public class ECFDado
    {
        public int id { get; set; }
    }
}
