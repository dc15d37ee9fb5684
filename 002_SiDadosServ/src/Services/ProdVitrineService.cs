/*
 * Wraps HTTP calls to a remote product showcase API. Each static method builds a relative URL,
 * sends it through the client from UtilDadosServ.GetClient, and turns the JSON body into model
 * objects with Json.NET. The five read methods share one pattern: a success status with a
 * non-empty body is deserialized, an empty body yields null, and a failure status throws from
 * EnsureSuccessStatusCode. Any exception in those methods is rewrapped as ErroLoadServException.
 * PostAddViewLikeAsync has no such wrapping and instead looks for a validation error object inside
 * a successful response.
 */
using Newtonsoft.Json;
using SiClientServ.MyModels;
using SiClientServ.MyModels.VitrineProd;
using SiDadosServ.Helpers;

using FentaNia.Exceptions;
using System;
using System.Collections.Generic;
using System.Net.Http;

using System.Text;

using System.Threading.Tasks;

namespace SiDadosServ.Services
{
    public class ProdVitrineService
    {
        /// <summary>
        /// Runs the search as a POST: paging and ordering go in the query string and the filter
        /// list goes in the JSON body. A zero or negative take, skip or orderBy is left out of the
        /// URL.
        /// </summary>
        public static async Task<VitrineProdDado> GetProd(string valor, String depts = "", int skip = 0, int take = 0, int orderBy = 0, List<ChaveValorDado> listaFiltros = null)
        {
            VitrineProdDado itens = null;
            try
            {
                string url = "api/VitrineProd/GetProd?";
                // depts is appended as given, so callers must pass a value that is already safe in
                // a query string; the search text valor is escaped.
                if (!string.IsNullOrEmpty(depts))
                {
                    url = url + "&depts=" + depts;
                }
                if (!string.IsNullOrEmpty(valor))
                {
                    url = url + "&valor=" + Uri.EscapeDataString(valor);
                }
                if (take > 0)
                {
                    url += "&take=" + take;
                }
                if (skip > 0)
                {
                    url += "&skip=" + skip;
                }
                if (orderBy > 0)
                {
                    url += "&orderby=" + orderBy;
                }
                // Each parameter is appended with a leading "&", so the first one lands right
                // after "?" as "?&". For example, valor "tv" with take 10 builds
                // "GetProd?&valor=tv&take=10", which becomes "GetProd?valor=tv&take=10". With no
                // parameters the URL stays "GetProd?", and this line has nothing to change.
                url = url.Replace("?&", "?");

                HttpClient _client = UtilDadosServ.GetClient();
                // A null filter list is replaced with an empty one, so the body is the JSON array
                // "[]" rather than the literal "null".
                if (listaFiltros == null)
                {
                    listaFiltros = new List<ChaveValorDado>();
                }
                var json = JsonConvert.SerializeObject(listaFiltros);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _client.PostAsync(url, content);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(result))
                    {
                        itens = JsonConvert.DeserializeObject<VitrineProdDado>(result);
                    }
                }
                else
                {
                    // This branch is reached only on a failure status, so the call throws
                    // HttpRequestException, which the catch below wraps.
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                // This catches every failure in the try: URL building, the network call, a bad
                // status and JSON parsing alike. The original exception is kept as the inner
                // exception.
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
            // This is null when the server answered successfully with an empty body.
            return itens;
        }


        /// <summary>
        /// Fetches the product lists for one showcase type. tipoVitrine is sent as given, with no
        /// range check.
        /// </summary>
        public static async Task<List<VitrineProdDado>> GetProdVitrineHome(int tipoVitrine)
        {
            List<VitrineProdDado> itens = null;
            try
            {
                string url = "api/VitrineProd/GetProdVitrine?tipoVitrine=" + tipoVitrine;


                HttpClient _client = UtilDadosServ.GetClient();
                HttpResponseMessage response = await _client.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(result))
                    {
                        itens = JsonConvert.DeserializeObject<List<VitrineProdDado>>(result);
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
            return itens;
        }

        /// <summary>
        /// Same read pattern as GetProdVitrineHome, but it takes no parameters and returns the
        /// department entries.
        /// </summary>
        public static async Task<List<VitrineDeptDado>> GetDeptVitrineHome()
        {
            List<VitrineDeptDado> itens = null;
            try
            {
                string url = "api/VitrineProd/GetDeptVitrine";


                HttpClient _client = UtilDadosServ.GetClient();
                HttpResponseMessage response = await _client.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(result))
                    {
                        itens = JsonConvert.DeserializeObject<List<VitrineDeptDado>>(result);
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
            return itens;
        }

        public static async Task<List<ImgProdVitrineDado>> GetImgProdVitrine(String ids)
        {
            List<ImgProdVitrineDado> itens = null;
            try
            {

                HttpClient _client = UtilDadosServ.GetClient();
                // ids is appended without escaping, so the caller must pass a value that is
                // already safe in a query string.
                HttpResponseMessage response = await _client.GetAsync("api/VitrineProd/GetProdImg?ids=" + ids);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(result))
                    {
                        itens = JsonConvert.DeserializeObject<List<ImgProdVitrineDado>>(result);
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
            return itens;
        }



        public static async Task<InfoProdVitrineDado> GetProdId(String id)
        {
            InfoProdVitrineDado item = null;
            try
            {

                HttpClient _client = UtilDadosServ.GetClient();
                // id is appended without escaping. Null or empty ids are still sent, leaving "id="
                // empty.
                HttpResponseMessage response = await _client.GetAsync("api/VitrineProd/GetProdId?id=" + id);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(result))
                    {
                        item = JsonConvert.DeserializeObject<InfoProdVitrineDado>(result);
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
            return item;
        }


        /// <summary>
        /// Posts the product id as the whole JSON body, a bare number, with tipo in the query
        /// string. There is no try/catch here, so network errors and HttpRequestException reach the
        /// caller unwrapped.
        /// </summary>
        public static async Task<bool> PostAddViewLikeAsync(int idProduto, int tipo)
        {
            HttpClient _client = UtilDadosServ.GetClient();

            var content = new StringContent(idProduto.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await _client.PostAsync("api/VitrineProd/AddViewLike?tipo=" + tipo, content);
            if (response.IsSuccessStatusCode)
            {
                String result = await response.Content.ReadAsStringAsync();
                // The server reports validation problems inside a success response. Detection is a
                // plain substring test on the body, so any body containing this text is parsed as
                // an error object.
                if (result.Contains("ErroValidacaoDado"))
                {
                    ErroValidacaoDado err = JsonConvert.DeserializeObject<ErroValidacaoDado>(result);
                    if (err != null)
                    {
                        // A titulo of "v" marks a message for the user and becomes
                        // MsgValidacaoException carrying err.erros. Otherwise an embedded
                        // exception is rethrown as a plain Exception with the same message.
                        if (err.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", err.erros);
                        }
                        if (err.exception != null)
                        {
                            throw new Exception(err.exception.Message, err.exception);
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                response.EnsureSuccessStatusCode();
            }
            // This is reached when the error object is null, or has neither titulo "v" nor an
            // exception. The method then reports true as well.
            return true;
        }
    }



}
