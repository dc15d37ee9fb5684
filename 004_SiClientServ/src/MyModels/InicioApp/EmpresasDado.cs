/*
 * A company reference: an integer id and a name.
 */
namespace SiClientServ.MyModels.InicioApp
{
    public class EmpresasDado
    {
        public int id { get; set; }
        public string nome { get; set; }
    }
}
