/*
 * Computes pre-sale and quote totals and checks them. The methods mutate the given objects in
 * place.
 */
using System;
using SiClientServ.MyModels.PreVendaOrcamento;
using System.Linq;

namespace SiClientServ.Validations.PreVenda
{
    public class UtilPreOrca
    {

        public static void AtualizarTotaisPreOrca(PreOrcaDado _pre)
        {
            // subTot rounds to 2 places and quant to 3, using Math.Round's default to-even rule.
            // tot is not rounded and uses each item's stored tot. For example, items 2×1.25 and
            // 1×3.10 give a subTot of 5.60. Items whose tot holds 2.50 and 3.10, plus acrescimo 1
            // and desconto 0.60, give a tot of 6.00.
            _pre.subTot = Math.Round(_pre.listaItens.Sum((d) => (d.quant * d.vUnit)), 2);
            _pre.quant = Math.Round(_pre.listaItens.Sum((d) => (d.quant)), 3);
            _pre.tot = _pre.listaItens.Sum((it) => (it.tot)) + _pre.acrescimo - _pre.desconto;
        }

        public static bool ValidarAcrescimo(PreOrcaDado _pre)
        {
            return true;
        }

        /// <summary>
        /// ValidarDesconto sets this shared static before returning, so callers read it right after
        /// the call.
        /// </summary>
        public static string msgErro { get; set; }
        public static bool ValidarDesconto(PreOrcaDado _pre)
        {
            // Compares against subTot as it last stood, so AtualizarTotaisPreOrca must run first
            // for the check to see current items.
            if (_pre.desconto > _pre.subTot)
            {
                
                msgErro = "Desconto maior que sub-total";
                return false;
            }
            msgErro = "";
            return true;
        }

        public static void AtualizarSubTotalItem(ItemPreOrcaDado _item)
        {
            // Rounds to 2 places. For example, vUnit 1.255, quant 2, acrescimo 0 and desconto 0.01
            // gives 2.50.
            _item.tot = Math.Round(_item.vUnit * _item.quant + _item.acrescimo - _item.desconto, 2);
        }

        public static void ValidarAcrescimoDescontoItem(ItemPreOrcaDado current)
        {
        }

        public static string ValidarPreOrcaDado(PreOrcaDado _pre)
        {
            string msg = "";
            if (_pre.listaItens.Count == 0)
            {
                msg += "Inclua ao menos um item\n";
            }

            if (_pre.tipo == 2)
            {
                // Only tipo 2 requires a client, and both null and non-positive ids count as
                // missing.
                if (_pre.idCli == null || _pre.idCli <= 0)
                {
                    msg += "Informe o cliente\n";
                }
            }

            // This also writes to the object: any parcelas of 0 or below is set to 1 without
            // adding a message.
            if (!(_pre.parcelas > 0))
            {
                _pre.parcelas = 1;
            }

            return msg;
        }
    }
}
