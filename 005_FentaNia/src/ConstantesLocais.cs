/*
 * Key names for values stored under a "current" or list name, plus table counts.
 */
namespace FentaNia
{
    public class ConstantesLocais
    {

        public const string empresaCurrent = "empresaCurrent";
        public const string pontoVendaCurrent = "pontoVendaCurrent";
        public const string ecfCurrent = "ecfCurrent";
        public const string paramGeraisCurrent = "paramGeraisCurrent";
        public const string InicioAppMobCurrent = "InicioAppMobCurrent";
        /// <summary>
        /// The value begins with a space, so lookups must use this constant and not a retyped
        /// literal.
        /// </summary>
        public const string AcessoServidorDadoCurrent = " AcessoServidorDadoCurrent";
        public const string listaLoginUsuarios = "listaLoginUsuarios";
        public const string listaPermissoes = "listaPermissoes";
        public const string listaComposicoes = "listaComposicoes";
        public const string listaProdutos = "listaProdutos";


        /// <summary>
        /// Initial number of tables.
        /// </summary>
        public const int QuantidadeMesas = 50;
        /// <summary>
        /// Number of tables to add at each growth step.
        /// </summary>
        public const int QuantidadeMesasCrescer = 50;

    }
}
