/*
 * Declares seven SQLite tables, each holding only an auto-incremented key and nomeServidor, the
 * column the other local tables also use to keep each server's rows apart.
 */
using SQLite;

namespace CydaVan.LocalModels
{
    // Tables the local store creates and drops; nothing else in this code reads them yet.

    public class ProdutosSeriaisLocal
    {
        /// <summary>
        /// With AutoIncrement, SQLite assigns the key on insert, so a new row goes in with the key
        /// left at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int idProdutosSeriaisLocal { get; set; }
        public string nomeServidor { get; set; }
    }

    public class PessoaLocal
    {
        [PrimaryKey, AutoIncrement]
        public int idPessoaLocal { get; set; }
        public string nomeServidor { get; set; }
    }

    public class PessoaProdutosLocal
    {
        [PrimaryKey, AutoIncrement]
        public int idPessoaProdutosLocal { get; set; }
        public string nomeServidor { get; set; }
    }

    public class ProdCarrinhoLocal
    {
        [PrimaryKey, AutoIncrement]
        public int idProdCarrinhoLocal { get; set; }
        public string nomeServidor { get; set; }
    }

    public class ProdDesejoLocal
    {
        [PrimaryKey, AutoIncrement]
        public int idProdDesejoLocal { get; set; }
        public string nomeServidor { get; set; }
    }

    public class ChaveValorLocal
    {
        [PrimaryKey, AutoIncrement]
        public int idChaveValorLocal { get; set; }
        public string nomeServidor { get; set; }
    }

    public class MenuSistemaLocal
    {
        [PrimaryKey, AutoIncrement]
        public int idMenuSistemaLocal { get; set; }
        public string nomeServidor { get; set; }
    }
}
