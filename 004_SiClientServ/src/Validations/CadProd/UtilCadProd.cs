/*
 * Only descricao is checked. A null or empty value yields one message, and any other value yields
 * "".
 */
using SiClientServ.MyModels.CadProd;

namespace SiClientServ.Validations.CadProd
{
    public class UtilCadProd
    {
        public static string ValidarCadProdSimplificado(CadProdSimplificadoDado ficha)
        {
            string msg = "";
            if (string.IsNullOrEmpty(ficha.descricao))
            {
                msg += "Informe a descrição\n";
            }

            return msg;
        }
    }
}
