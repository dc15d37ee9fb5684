/*
 * A showcase row holding two products side by side, with the same fields suffixed 1 and 2. Each
 * half has its own visivel flag, so a row with one product can hide the second half. Both raw
 * image bytes and an image string are kept per product, and nothing ties them together.
 */
namespace SiClientServ.MyModels.VitrineProd
{
    public class InfoProdVitrineLinhaDado
    {
        public int id1 { get; set; }
        public int idBase1 { get; set; }
        public string codigo1 { get; set; }
        public string descricao1 { get; set; }
        public decimal valor1 { get; set; }
        public byte[] imagem1 { get; set; }
        public string img1 { get; set; }
        public bool visivel1 { get; set; }
        public string imgCurtir1 { get; set; }
        public decimal valorSemDesconto1 { get; set; }
        public decimal percentualDesconto1 { get; set; }
        public string formaPagamento1 { get; set; }

        public int id2 { get; set; }
        public int idBase2 { get; set; }
        public string codigo2 { get; set; }
        public string descricao2 { get; set; }
        public decimal valor2 { get; set; }
        public byte[] imagem2 { get; set; }
        public string img2 { get; set; }
        public bool visivel2 { get; set; }
        public string imgCurtir2 { get; set; }
        public decimal valorSemDesconto2 { get; set; }
        public decimal percentualDesconto2 { get; set; }
        public string formaPagamento2 { get; set; }
    }
}
