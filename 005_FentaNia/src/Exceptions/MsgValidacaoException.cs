/*
 * Validation exception carrying a title, a message and optionally a numeric kind.
 */
using System;

namespace FentaNia.Exceptions
{
    public class MsgValidacaoException : SisBaseException
    {

        /// <summary>
        /// The base constructor sets the default text and background colours.
        /// </summary>
        public MsgValidacaoException(string titulo, string msg, int tipo)
            : base(titulo, msg, tipo)
        {
            this.titulo = titulo;
            this.msg = msg;
            this.tipo = tipo;

        }



        /// <summary>
        /// Leaves tipo at 0 and both colours null, because the base constructor it calls sets
        /// neither.
        /// </summary>
        public MsgValidacaoException(string titulo, string msg)
            : base(titulo, msg)
        {

            this.titulo = titulo;
            this.msg = msg;
        }


        public MsgValidacaoException(string titulo, string msg, Exception inner)
            : base(titulo, msg, inner)
        {
            this.titulo = titulo;
            this.msg = msg;
        }

    }
}
