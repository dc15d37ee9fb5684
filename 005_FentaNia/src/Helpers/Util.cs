/*
 * Static helpers for text layout, e-mail checks, body mass index, averages, CPF/CNPJ-style number
 * masks, character filtering and splitting of semicolon lists.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace FentaNia.Helpers
{
    public static class Util
    {
        /// <summary>
        /// Pads only on the left by half the free space. For "abc" with 10 positions: 3 + 7/2 = 6,
        /// giving "   abc". Null counts as empty, and text longer than maxPosicoes comes back
        /// unchanged.
        /// </summary>
        public static string CentralizaTexto(string texto, int maxPosicoes)
        {

            string textoFormatado = "";

            if (!String.IsNullOrEmpty(texto))
            {
                textoFormatado = texto;
            }

            int qtdTexto = textoFormatado.Length;

            int tamanho = qtdTexto + (maxPosicoes - qtdTexto) / 2;

            return textoFormatado.PadLeft(tamanho, ' ');
        }



        /// <summary>
        /// A new Regex is built on each call. The address must start with a letter or digit, use
        /// single _, . or - separators, and end in a top-level part of two or more letters. Passing
        /// null makes IsMatch throw.
        /// </summary>
        public static bool ValidarEmail(string email)
        {
            Regex regex = new Regex("^[A-Za-z0-9](([_\\.\\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\\.\\-]?[a-zA-Z0-9]+)*)\\.([A-Za-z]{2,})$");

            return regex.IsMatch(email);
        }


        /// <summary>
        /// altura is in centimetres; zero returns 0 to avoid division by zero. For 70 and 175: 70 /
        /// 1.75² ≈ 22.86.
        /// </summary>
        public static decimal GetIMC(decimal peso, decimal altura)
        {
            if (altura == 0)
            {
                return 0;
            }

            decimal alturam = altura / 100;
            return (peso / (alturam * alturam));

        }

        public static double GetMedia3(double v1, double v2, double v3)
        {
            double media = (v1 + v2 + v3) / 3;
            return media;
        }


        /// <summary>
        /// Up to 11 digits gives 000.000.000-00, with leading zeros filled in. 12 to 14 digits
        /// gives 00.000.000/0000-00. Longer values return "". For example, 12345678901 becomes
        /// "123.456.789-01".
        /// </summary>
        public static string GetDocFormatado(long docLong)
        {

            string docFormatado = "";

            if (!(docLong.ToString().Length > 11))
            {
                docFormatado = string.Format(@"{0:000\.000\.000\-00}", docLong);
            }
            else if (!(docLong.ToString().Length > 14))
            {
                docFormatado = string.Format(@"{0:00\.000\.000\/0000\-00}", docLong);
            }

            return docFormatado;
        }


        /// <summary>
        /// Extension method; null returns null. Char.IsNumber also accepts non-ASCII numeric
        /// characters, not only 0-9.
        /// </summary>
        public static string ExtrairNumeros(this string valor)
        {
            string valorApenasNumero = "";

            if(valor == null)
            {
                return null;
            }

            foreach(char c in valor)
            {
                if (Char.IsNumber(c))
                {
                    valorApenasNumero += c.ToString();
                }
                
            }

            return valorApenasNumero;
        }


        /// <summary>
        /// Keeps only Char.IsLetter characters, accented ones included; null returns null.
        /// </summary>
        public static string ExtrairLetras(this string valor)
        {
            string valorApenasLetras = "";

            if (valor == null)
            {
                return null;
            }

            foreach (char c in valor)
            {
                if (Char.IsLetter(c))
                {
                    valorApenasLetras += c.ToString();
                }

            }

            return valorApenasLetras;
        }


        /// <summary>
        /// Splits on ';' and keeps pieces that parse as Int32. Empty, non-numeric and out-of-range
        /// pieces are skipped without error, so "1;x;3" gives [1, 3].
        /// </summary>
        public static List<long> ExtrairValoresInt(string valores)
        {
            List<long> listaValores = new List<long>();

            if (!String.IsNullOrEmpty(valores))
            {
                string[] parte = valores.Split(';');

                foreach (string s in parte)
                {

                    int i = -1;
                    if (Int32.TryParse(s, out i))
                    {
                        listaValores.Add(i);
                    }


                }

            }
            
            return listaValores;

        }

        /// <summary>
        /// Keeps every piece, empty ones included: "a;;b" gives ["a", "", "b"]. Null or empty input
        /// gives an empty list.
        /// </summary>
        public static List<string> ExtrairValoresString(string valores)
        {
            List<string> listaString = new List<string>();

            if (!String.IsNullOrEmpty(valores))
            {
                string[] parte = valores.Split(';');

                foreach (string s in parte)
                {
                    listaString.Add(s);
                }
               
            }

            return listaString;

        }





    }
}
