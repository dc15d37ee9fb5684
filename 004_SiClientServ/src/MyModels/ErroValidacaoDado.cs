using System;

namespace SiClientServ.MyModels
{
    /// <summary>
    /// Carries one validation failure: a title, the error text, the entity that failed and, when
    /// there is one, the exception.
    /// </summary>
    public class ErroValidacaoDado
    {
        public int idErroValidacaoDado { get; set; }
        public string titulo { get; set; }
        public string erros { get; set; } // com delimitador | - esse causa erro ao salvar
        /// <summary>
        /// Typed object, so readers must cast it back to the type that was validated.
        /// </summary>
        public object entidade { get; set; }

        public Exception exception { get; set; }
    }
}
