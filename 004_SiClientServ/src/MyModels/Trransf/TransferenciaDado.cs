/*
 * A transfer summary with no behaviour. dataFechamento is nullable while dataAbertura is not.
 * finalizada is a separate bool that nothing here keeps in step with dataFechamento.
 */
using System;

namespace SiClientServ.MyModels.Trransf
{
    public class TransferenciaDado
    {
        public long id { get; set; }
        public DateTime dataAbertura { get; set; }
        public DateTime? dataFechamento { get; set; }
        public string situacao { get; set; }
        public string corSituacao { get; set; }
        public decimal total { get; set; }
        public decimal custo { get; set; }
        public bool finalizada { get; set; }
        /// <summary>
        /// Empresa/Filial de origem
        /// </summary>
        public string origem { get; set; }
        /// <summary>
        /// Empresa/Filial de destino
        /// </summary>
        public string destino { get; set; }

        public string obs { get; set; }
    }

}
