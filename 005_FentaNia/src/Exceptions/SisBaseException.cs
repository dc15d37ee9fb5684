/*
 * Base exception holding a title, a message, a numeric kind and display colours. msg is also
 * passed to Exception, so Message returns the same text.
 */
using System;

namespace FentaNia.Exceptions
{
    public class SisBaseException : Exception
    {

        public string titulo { get; set; }
        public string msg { get; set; }
        public int tipo { get; set; }

        /// <summary>
        /// Colour names are stored as strings, for example "Black". Only the constructors that take
        /// tipo set them, so the other two leave them null.
        /// </summary>
        public string corTexto { get; set; }
        public string corFundo { get; set; }


        /// <summary>
        /// Defaults to black text on a yellow background.
        /// </summary>
        public SisBaseException(string titulo, string msg, int tipo)
            : base(msg)
        {

            this.titulo = titulo;
            this.msg = msg;
            this.tipo = tipo;
            this.corTexto = "Black";
            this.corFundo = "Yellow";

        }


        public SisBaseException(string titulo, string msg, int tipo, string corTexto, string corFundo)
            : base(msg)
        {

            this.titulo = titulo;
            this.msg = msg;
            this.tipo = tipo;
            this.corTexto = corTexto;
            this.corFundo = corFundo;

        }

        /// <summary>
        /// tipo stays 0 and the colours stay null.
        /// </summary>
        public SisBaseException(string titulo, string msg)
            : base(msg)
        {

            this.titulo = titulo;
            this.msg = msg;
        }


        public SisBaseException(string titulo, string msg, Exception inner)
            : base(msg, inner)
        {
            this.titulo = titulo;
            this.msg = msg;
        }


    }
}
