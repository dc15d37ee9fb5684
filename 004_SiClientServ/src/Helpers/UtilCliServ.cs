using FentaNia.Helpers;
using System.Linq;

namespace SiClientServ.Helpers
{
    public class UtilCliServ
    {
        /// <summary>
        /// CPF check digits. The document may come from a long, so missing leading zeros are
        /// restored; a CPF of one repeated digit is refused.
        /// </summary>
        public static bool ValidaCPF(string cpf)
        {
            return ValidaDigitos(cpf, 11, new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        /// <summary>
        /// CNPJ check digits, with leading zeros restored as in ValidaCPF.
        /// </summary>
        public static bool ValidaCNPJ(string cnpj)
        {
            return ValidaDigitos(cnpj, 14, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        public static bool ValidarEmail(string email)
        {
            return Util.ValidarEmail(email);
        }

        /// <summary>
        /// Each check digit is 11 minus the weighted sum modulo 11, or 0 when that rest is under 2;
        /// the second digit's weights are the first's with one more in front.
        /// </summary>
        private static bool ValidaDigitos(string doc, int tamanho, int[] pesos)
        {
            string digitos = doc.ExtrairNumeros();
            if (string.IsNullOrEmpty(digitos) || digitos.Length > tamanho)
            {
                return false;
            }
            digitos = digitos.PadLeft(tamanho, '0');
            if (digitos.Distinct().Count() == 1)
            {
                return false;
            }

            string base1 = digitos.Substring(0, tamanho - 2);
            string base2 = base1 + DigitoVerificador(base1, pesos);
            string base3 = base2 + DigitoVerificador(base2, new[] { pesos[0] + 1 }.Concat(pesos).ToArray());
            return base3 == digitos;
        }

        private static int DigitoVerificador(string numeros, int[] pesos)
        {
            int soma = 0;
            for (int i = 0; i < numeros.Length; i++)
            {
                soma += (numeros[i] - '0') * pesos[i];
            }
            int resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}
