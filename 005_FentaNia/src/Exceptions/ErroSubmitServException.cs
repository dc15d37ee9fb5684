/*
 * Exception for failed submissions, carrying a title, a message, an optional cause and an optional
 * validation text.
 */
using System;

namespace FentaNia.Exceptions
{
    public class ErroSubmitServException : SisBaseException
    {

        /// <summary>
        /// Extra validation detail kept beside the message; it defaults to an empty string when the
        /// caller omits it.
        /// </summary>
        public string erroValidacao { get; set; }

        public ErroSubmitServException(string titulo, string msg, string erroValidacao = "")
            : base(titulo, msg)
        {
            this.titulo = titulo;
            this.msg = msg;
            this.erroValidacao = erroValidacao;
        }

        public ErroSubmitServException(string titulo, string msg, Exception inner, string erroValidacao = "")
            : base(titulo, msg, inner)
        {
            this.titulo = titulo;
            this.msg = msg;
            this.erroValidacao = erroValidacao;
        }

    }
}
