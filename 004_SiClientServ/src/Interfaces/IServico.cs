using SiClientServ.MyModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SiClientServ.Interfaces
{
    /// <summary>
    /// A service a list page reads its items from, one page at a time.
    /// </summary>
    public interface IServico
    {
        Task<ListaModelBase> GetItens(string getApi, string verbo, string valor, List<ChaveValorDado> listaFiltros = null,
            int skip = 0, int take = 0, int orderBy = 0);
    }
}
