/*
 * Carries a password change: the current password and the new one typed twice.
 */
namespace SiClientServ.MyModels.CadCli
{
    public class AlterarSenhaDado
    {
        public int idPessoa { get; set; }
        public string senhaAtual { get; set; }
        public string novaSenha { get; set; }
        public string confirmaSenha { get; set; }
    }
}
