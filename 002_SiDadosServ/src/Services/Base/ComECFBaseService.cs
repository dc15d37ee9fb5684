/*
 * Fetches a ListaModelBase from the server like the plain base service. First it reads the current
 * ECF record stored in the local SQLite database for the active server and, when one exists, adds
 * its id to the query as idECF. URL building, the POST-or-GET choice and deserialization follow
 * the same steps, and every failure is wrapped in ErroLoadServException.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using SiClientServ.Interfaces;
using SiClientServ.MyModels;
using SiDadosServ.Helpers;
using FentaNia;
using FentaNia.Exceptions;
using System.Text;
using System.Threading.Tasks;
using System.Linq;
using SQLite.Net.Async;
using CydaVan.Helpers;
using CydaVan.LocalModels;
using SiClientServ.MyModels.InicioApp;

namespace SiDadosServ.Services.Base
{
    public class ComECFBaseService : IServico
    {
        public async Task<ListaModelBase> GetItens(string getApi, string verbo, string valor,List<ChaveValorDado> listaFiltros=null,
            int skip=0, int take=0, int orderBy=0)
        {
            ListaModelBase lista = null;
            try
            {
                getApi = getApi + "?";

                #region trata idECF
                // The local row is looked up by both the current server name and the ecfCurrent
                // id, so each server keeps its own stored ECF selection.
                string nomeServidor = ConfigAcessoDados.nomeServidorCurrent;
                SQLiteAsyncConnection conn= await UtilLocal.GetConnAsync();
                ObjetosLocal itemLocal =  await conn.Table<ObjetosLocal>().
                    Where(it => it.nomeServidor == nomeServidor && it.id == ConstantesLocais.ecfCurrent).FirstOrDefaultAsync();

                // With no row, or a row whose objeto is empty, idECF is simply omitted and the
                // request still goes out.
                if (itemLocal != null)
                {
                    if(!string.IsNullOrEmpty(itemLocal.objeto))
                    {
                         ECFDado ecf= JsonConvert.DeserializeObject<ECFDado>(itemLocal.objeto);
                        // idECF is appended before the other parameters, so after the "?&" cleanup
                        // it comes first, e.g. "?idECF=7&valor=abc". A failure opening the
                        // connection or reading this JSON is caught below and wrapped like a
                        // network error.
                        getApi = getApi + "&idECF=" + ecf.id;
                    }
                }
                #endregion

                if (!string.IsNullOrEmpty(valor))
                {
                    getApi = getApi +"&valor=" + Uri.EscapeDataString(valor);
                }
                if (take > 0)
                    getApi = getApi + "&take=" + take;
                if (skip > 0)
                    getApi = getApi + "&skip=" + skip;
                if (orderBy > 0)
                    getApi = getApi + "&orderby=" + orderBy;
                getApi = getApi.Replace("?&", "?");

                var client = UtilDadosServ.GetClient();
                if (listaFiltros == null)
                    listaFiltros = new List<ChaveValorDado>();

                string jsonListFiltro = JsonConvert.SerializeObject(listaFiltros);
                var content = new StringContent(jsonListFiltro, Encoding.UTF8, "application/json");



                // comandos do server
                HttpResponseMessage res = null;
                // Only lowercase "post" sends the filter JSON. Anything else becomes a GET without
                // a body.
                if (verbo=="post")
                    res=await client.PostAsync(getApi, content);
                else
                    res=await client.GetAsync(getApi);

                if (res.IsSuccessStatusCode)
                {
                    string strContent = await res.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(strContent))
                        lista = JsonConvert.DeserializeObject<ListaModelBase>(strContent);
                }
                else
                    res.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                // Non-success statuses reach here through EnsureSuccessStatusCode, so the caller
                // sees one exception type for local, network and parsing failures.
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);

            }
            return lista;
        }
    }



}
