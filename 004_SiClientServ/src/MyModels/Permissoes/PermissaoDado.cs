/*
 * A permission: an integer id and its description text.
 */
namespace SiClientServ.MyModels.Permissoes
{
    public class PermissaoDado
    {
        public int id { get; set; }
        public string descricao { get; set; }
    }
}
