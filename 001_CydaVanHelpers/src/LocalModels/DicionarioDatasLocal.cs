using SQLite;
using System;

namespace CydaVan.LocalModels
{
    /// <summary>
    /// When a dictionary was last synced from a server.
    /// </summary>
    public class DicionarioDatasLocal
    {
        [PrimaryKey, AutoIncrement]
        public int idDicionarioDatasLocal { get; set; }
        public string idDic { get; set; }
        public string nomeServidor { get; set; }
        public DateTime dataDicionario { get; set; }
    }
}
