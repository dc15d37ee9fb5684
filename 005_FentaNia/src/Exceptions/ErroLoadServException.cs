/*
 * Exception for failed data loads, carrying a title and message through SisBaseException; the
 * second constructor also keeps the causing exception.
 */
using System;

namespace FentaNia.Exceptions
{
    public class ErroLoadServException : SisBaseException
    {

        public ErroLoadServException(string titulo, string msg)
            : base(titulo, msg)
        {

            this.titulo = titulo;
            this.msg = msg;
        }


        public ErroLoadServException(string titulo, string msg, Exception inner)
            : base(titulo, msg, inner)
        {
            this.titulo = titulo;
            this.msg = msg;
        }
    }
}
