/*
 * Builds a query-string URL from optional search text and paging values, then either posts the
 * caller's filter list as a JSON body or issues a GET, and turns a successful response into a
 * ListaModelBase. Any failure along the way, including a non-success status, reaches the caller as
 * an ErroLoadServException that wraps the cause.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using SiClientServ.Interfaces;
using SiClientServ.MyModels;
using SiDadosServ.Helpers;
using FentaNia.Exceptions;
using System.Text;
using System.Threading.Tasks;

namespace SiDadosServ.Services.Base
{
    public class BaseService : IServico
    {
        public async Task<ListaModelBase> GetItens(string getApi, string verbo, string valor,List<ChaveValorDado> listaFiltros=null,
            int skip=0, int take=0, int orderBy=0)
        {
            ListaModelBase lista = null;
            try
            {
                // Each optional parameter is appended with a leading "&", and the Replace below
                // removes the one right after "?". So "api/Itens" with valor "a&b" and take 10
                // becomes "api/Itens?valor=a%26b&take=10". With no parameters the URL keeps a
                // trailing "?".
                getApi = getApi + "?";
                if (!String.IsNullOrEmpty(valor))
                {
                    // The value is escaped so characters such as "&" or "#" stay inside valor.
                    getApi = getApi +"&valor=" + Uri.EscapeDataString(valor);
                }
                // Zero or negative values for take, skip and orderBy leave that parameter out of
                // the URL.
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
                // Only the exact lowercase "post" selects POST. Any other verb sends a GET, and
                // the JSON filter body is not sent.
                if (verbo=="post")
                    res=await client.PostAsync(getApi, content);
                else
                    res=await client.GetAsync(getApi);

                if (res.IsSuccessStatusCode)
                {
                    string strContent = await res.Content.ReadAsStringAsync();
                    // An empty body leaves lista null, and that null is what the caller receives.
                    if (!string.IsNullOrEmpty(strContent))
                        lista = await Task.Run(() => JsonConvert.DeserializeObject<ListaModelBase>(strContent));
                }
                else
                    res.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                // EnsureSuccessStatusCode throws for a non-success status, so that case also lands
                // here. Every exception is rethrown with the original kept as the inner exception.
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);

            }
            return lista;
        }
    }



}
