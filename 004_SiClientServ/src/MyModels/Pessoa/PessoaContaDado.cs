namespace SiClientServ.MyModels.Pessoa
{
    /// <summary>
    /// A person's account: total is what the person's saved pre-sales add up to.
    /// </summary>
    public class PessoaContaDado
    {
        public int idPessoa { get; set; }
        public string nome { get; set; }
        public decimal total { get; set; }
    }
}
