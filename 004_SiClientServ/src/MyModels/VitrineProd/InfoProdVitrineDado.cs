/*
 * Full showcase data for one product. valorSemDesconto, percentualDesconto and valor are stored as
 * given, with no discount calculation here, so they can disagree. All four lists start null until
 * assigned.
 */
using System.Collections.Generic;

namespace SiClientServ.MyModels.VitrineProd
{
    public class InfoProdVitrineDado
    {
        public int id { get; set; }
        public int idBase { get; set; }
        public string codigo { get; set; }
        public string descricao { get; set; }
        public string descricaoCurta { get; set; }
        public string descricaoLonga { get; set; }
        public bool novidade { get; set; }
        public decimal valorSemDesconto { get; set; }
        public decimal percentualDesconto { get; set; }
        public decimal valor { get; set; }
        public string imgId { get; set; }
        public string formaPagamento { get; set; }

        public List<ImgProdVitrineDado> listaImagens { get; set; }
        public List<ChaveValorDado> listaEspecificacoes { get; set; }
        public List<ChaveValorDado> listaCores { get; set; }
        public List<ChaveValorDado> listaTamanhos { get; set; }
    }
}
