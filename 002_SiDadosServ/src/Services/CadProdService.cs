/*
 * Wraps HTTP calls to the product-registration endpoints of a remote API, using the client from
 * UtilDadosServ.GetClient and Newtonsoft.Json to carry JSON both ways. The two read methods,
 * GetProd and GetCadProdSimplificadoDado, catch every failure, including a non-success status, and
 * rethrow it as ErroLoadServException. The save and next-code methods do not catch anything.
 * Instead they check a successful response body for an ErroValidacaoDado payload, which may be
 * turned into MsgValidacaoException or a plain Exception. No state is kept between calls.
 */
using Newtonsoft.Json;
using SiClientServ.MyModels;
using SiClientServ.MyModels.CadProd;
using SiDadosServ.Helpers;
using FentaNia.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace SiDadosServ.Services
{
    public class CadProdService
    {
        /// <summary>
        /// Builds the query string only from arguments that are non-empty or positive, and sends
        /// listaFiltros as the JSON body of a POST. Returns null when the response body is empty.
        /// </summary>
        public static async Task<ListaCadProdDado> GetProd(string valor, string depts = "", int skip = 0, int take = 0, int orderBy = 0, List<ChaveValorDado> listaFiltros = null)
        {
            ListaCadProdDado lista = null;

            try
            {
                // Each parameter is appended with a leading '&', so the first one leaves "?&",
                // which the Replace below collapses. For example, depts "3" and take 20 give
                // "api/CadProd/GetProd?&depts=3&take=20", which becomes
                // "api/CadProd/GetProd?depts=3&take=20". With no parameters the URL ends in a bare
                // '?'.
                String URL = "api/CadProd/GetProd?";

                if (!String.IsNullOrEmpty(depts))
                {
                    URL += "&depts=" + depts;
                }

                if (!String.IsNullOrEmpty(valor))
                {
                    URL += "&valor=" + Uri.EscapeDataString(valor);
                }

                // A zero or negative take, skip or orderBy is left out of the query entirely.
                if (take > 0)
                {
                    URL += "&take=" + take;
                }

                if (skip > 0)
                {
                    URL += "&skip=" + skip;
                }

                if (orderBy > 0)
                {
                    URL += "&orderby=" + orderBy;
                }

                URL = URL.Replace("?&", "?");

                HttpClient client = UtilDadosServ.GetClient();


                // A null filter list is replaced by an empty one, so the body is always a JSON
                // array, and "[]" when there are no filters.
                if (listaFiltros == null)
                {
                    listaFiltros = new List<ChaveValorDado>();
                }

                var json = JsonConvert.SerializeObject(listaFiltros);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(URL, content);

                if (response.IsSuccessStatusCode)
                {
                    string resposta = await response.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(resposta))
                    {
                        lista = JsonConvert.DeserializeObject<ListaCadProdDado>(resposta);
                    }
                }
                else
                {
                    // EnsureSuccessStatusCode throws here, and the catch below wraps that
                    // exception like any other error.
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the request to deserialization, reaches the caller as
                // ErroLoadServException with the original exception as its inner exception.
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }

            return lista;
        }
        /// <summary>
        /// Fetches one product record by id via GET. Returns null when the response body is empty.
        /// </summary>
        public static async Task<CadProdSimplificadoDado> GetCadProdSimplificadoDado(int id)
        {
            CadProdSimplificadoDado ficha = null;

            try
            {
                HttpClient client = UtilDadosServ.GetClient();

                var response = await client.GetAsync("api/CadProd/GetCadProdSimplificado?id=" + id);

                if (response.IsSuccessStatusCode)
                {
                    string resposta = await response.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(resposta))
                    {
                        ficha = JsonConvert.DeserializeObject<CadProdSimplificadoDado>(resposta);
                    }
                }
                else
                {
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }

            return ficha;
        }

        /// <summary>
        /// Posts the record and returns the server's deserialized reply. Nothing is caught here, so
        /// network failures and status errors reach the caller as they are.
        /// </summary>
        public static async Task<CadProdSimplificadoDado> PostCadProdSimplificadoDadoAsync(CadProdSimplificadoDado ficha)
        {
            HttpClient client = UtilDadosServ.GetClient();

            var json = JsonConvert.SerializeObject(ficha);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await client.PostAsync("api/CadProd/PostCadProdSimplificado", content);

            if (response.IsSuccessStatusCode)
            {
                string resposta = await response.Content.ReadAsStringAsync();

                // The body text is searched for "ErroValidacaoDado" to tell an error payload apart
                // from a saved record. Any body containing that text is treated as an error
                // payload.
                if (resposta.Contains("ErroValidacaoDado"))
                {
                    ErroValidacaoDado erroVali = JsonConvert.DeserializeObject<ErroValidacaoDado>(resposta);
                    if (erroVali != null)
                    {
                        // A titulo of "v" marks validation messages meant for the user. Otherwise
                        // an exception carried in the payload is rethrown. If neither applies,
                        // nothing is thrown and the unchanged input ficha is returned.
                        if (erroVali.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erroVali.erros);
                        }
                        else if (erroVali.exception != null)
                        {
                            throw new Exception(erroVali.exception.Message, erroVali.exception);
                        }
                    }
                }
                else
                {
                    ficha = JsonConvert.DeserializeObject<CadProdSimplificadoDado>(resposta);
                }
            }
            else
            {
                response.EnsureSuccessStatusCode();
            }

            return ficha;
        }

        /// <summary>
        /// Asks the server for the next product code, with the same error-payload handling as the
        /// save method. It returns 0 when an error payload carries neither validation messages nor
        /// an exception.
        /// </summary>
        public static async Task<long> GetProximoCodigoProdutoAsync()
        {
            long ret = 0L;

            HttpClient client = UtilDadosServ.GetClient();

            var response = await client.GetAsync("api/CadProd/GetProximoCodigoProduto");

            if (response.IsSuccessStatusCode)
            {
                string resposta = await response.Content.ReadAsStringAsync();

                if (resposta.Contains("ErroValidacaoDado"))
                {
                    ErroValidacaoDado erroVali = JsonConvert.DeserializeObject<ErroValidacaoDado>(resposta);
                    if (erroVali != null)
                    {
                        if (erroVali.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erroVali.erros);
                        }
                        else if (erroVali.exception != null)
                        {
                            throw new Exception(erroVali.exception.Message, erroVali.exception);
                        }
                    }
                }
                else
                {
                    // The body is expected to be a bare JSON number; for example, 1042
                    // deserializes to 1042L.
                    ret = JsonConvert.DeserializeObject<long>(resposta);
                }
            }
            else
            {
                response.EnsureSuccessStatusCode();
            }

            return ret;
        }
    }
}
