using SQLite;

namespace CydaVan.LocalModels
{
    /// <summary>
    /// A JSON object kept per server under a fixed id ("ecfCurrent", ...); the id repeats across
    /// servers, so the row has its own key.
    /// </summary>
    public class ObjetosLocal
    {
        [PrimaryKey, AutoIncrement]
        public int idObjetosLocal { get; set; }
        public string id { get; set; }
        public string nomeServidor { get; set; }
        public string objeto { get; set; }
    }
}
