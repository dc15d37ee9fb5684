/*
 * Holds process-wide static settings and current-session objects for the data layer. Every
 * property is static, so a value assigned anywhere is seen by all callers in the process, and
 * nothing here locks access.
 */
using SiClientServ.MyModels.InicioApp;
using CydaVan.LocalModels;
using SiClientServ.MyModels.CadCli;

namespace SiDadosServ
{
    public class ConfigAcessoDados
    {

        #region Controle
        /// <summary>
        /// Defaults to 50 until a caller assigns another value.
        /// </summary>
        public static int tamanhoPagina { get; set; } = 50;
        public static bool adm { get; set; }
        public static EmpresasDado empresaCurrent { get; set; }
        public static ParametrosGeraisDado parametrosGeraisCurrent { get; set; }
        public static UsuarioLoginDado usuarioCurrent { get; set; }
        public static ConfigPrincLocal ConfigPrincLocalCurrent { get; set; }
        public static string nomeServidorCurrent { get; set; }

        /// <summary>
        /// Both update flags start false.
        /// </summary>
        public static bool atualizandoProdutos { get; set; } = false;

        public static bool atualizandoPessoa { get; set; } = false;

        #endregion Controle
    }
}
