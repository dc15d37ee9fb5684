using System.Collections.Generic;

namespace SiClientServ.MyModels.CadCli
{
    /// <summary>
    /// Login of a system user or a customer; perfis holds the user's profiles, whose valor names
    /// the profile ("Administrador").
    /// </summary>
    public class UsuarioLoginDado
    {
        public string usuario { get; set; }
        public string senha { get; set; }
        public List<ChaveValorDado> perfis { get; set; }
    }
}
