/*
 * Holds only an integer id.
 */
namespace SiClientServ.MyModels.InicioApp
{
    public class ParametrosGeraisDado
    {
        public int id { get; set; }
    }
}
