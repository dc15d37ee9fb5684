/*
 * A row of a dictionary copied from a server. MemoCashForm finds attendants and compositions by
 * idDic, nomeServidor and chaveStr, and reads chaveInt and descricao from the row it finds.
 */
using SQLite;

namespace CydaVan.LocalModels
{
    /// <summary>
    /// One entry of a synced dictionary (idDic "pessoaDic", "compPesqDic", ...).
    /// </summary>
    public class DicionariosLocal
    {
        [PrimaryKey, AutoIncrement]
        public int idDicionariosLocal { get; set; }
        public string idDic { get; set; }
        public string nomeServidor { get; set; }
        public string chaveStr { get; set; }
        public int chaveInt { get; set; }
        public string descricao { get; set; }
        public decimal valor { get; set; }
        public bool valorVisivel { get; set; }
        public bool delVisivel { get; set; }
    }
}
