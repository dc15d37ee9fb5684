/*
 * Customer registration record; docPessoa is a long, so leading zeros of a CPF or CNPJ are not
 * kept.
 */
namespace SiClientServ.MyModels.CadCli
{
    public class CadCliGeral
    {
        public int idPessoa { get; set; }
        public long docPessoa { get; set; }
        public bool pessoaJuridica { get; set; }
        public string nome { get; set; }
        public string email { get; set; }
        public string senha { get; set; }
        public string confSenha { get; set; }
    }
}
