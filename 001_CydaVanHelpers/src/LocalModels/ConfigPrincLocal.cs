using SQLite;

namespace CydaVan.LocalModels
{
    /// <summary>
    /// Access to one server: its address, page size and the logged user as JSON.
    /// </summary>
    public class ConfigPrincLocal
    {
        [PrimaryKey, AutoIncrement]
        public int idConfigPrincLocal { get; set; }
        public string nomeServidor { get; set; }
        public string enderecoServidor { get; set; }
        public int tamPag { get; set; }
        public string usuarioObj { get; set; }
    }
}
