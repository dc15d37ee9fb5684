/*
 * Validates table items, item removals and pre-sale items. Each check appends a line ending in
 * "\n", and an empty result means valid.
 */
using SiClientServ.MyModels.PreVendas;
using SiClientServ.MyModels.PreVendaOrcamento;

namespace SiClientServ.Validations.PreVenda
{
    public class UtilPreVenda 
    {
        public static string ValidarItemMesa(ItemMesaDado ficha)
        {
            string msg = "";
            // A value of 0 or below counts as a missing product.
            if (!(ficha.idProdutos > 0))
            {
                msg += "Informe o produto\n";
            }

            if (string.IsNullOrEmpty(ficha.referencia))
            {
                msg += "Informe a referência\n";
            }

            return msg;
        }

        public static string ValidarRemoveItemMesa(DeleteMesa ficha)
        {
            string msg = "";
            // Both ids must be positive, and each missing one adds its own line.
            if (!(ficha.idPreVenda > 0))
            {
                msg += "Informe a pré-venda\n";
            }

            if (!(ficha.idItensPreVenda > 0))
            {
                msg += "Informe o item da pré-venda\n";
            }

            return msg;
        }

        public static string ValidarItemPreOrcaDado(ItemPreOrcaDado itemPreVenda)
        {
            var msg = "";
            if (string.IsNullOrEmpty(itemPreVenda.codigo))
                msg += "Item sem codigo de produto\n";

            if (string.IsNullOrEmpty(itemPreVenda.descricao))
                msg += "Item sem descrição e produto\n";

            // A zero value hits only its own "<= 0" line. For example, tot -5 adds "Total
            // liquido…" but not the upper-limit message.
            if (itemPreVenda.vUnit <= decimal.Zero)
                msg += "Valor unitário não pode ser menor ou igual a zero\n";

            if (itemPreVenda.quant <= decimal.Zero)
                msg += "Quantidade não pode ser menor ou igual a zero\n";

            if (itemPreVenda.tot <= decimal.Zero)
                msg += "Total liquido não pode ser zero\n";

            // The upper limit is 999999999.99, and the message shows tot formatted with the
            // current culture's currency format. This message comes last and has no trailing "\n".
            if (itemPreVenda.tot > 999999999.99m)
            {
                msg += "Valor informado maior que o permitido" + "\n" +
                    "Valor: " + itemPreVenda.tot.ToString("c2");
            }

            return msg;
        }

    }
}
