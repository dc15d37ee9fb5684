/*
 * Reads dictionary and sync data from an HTTP API and posts records back, using the client from
 * UtilDadosServ. The three read methods build a relative query with skip, an optional take, and
 * either a date window or a value. Each issues a GET and deserializes the JSON body into a list.
 * Any failure inside them, including a non-success status, is wrapped in ErroLoadServException.
 * The post method serializes a record and turns a validation payload in a successful response into
 * exceptions rather than a result.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SiClientServ.Helpers;
using SiClientServ.MyModels;
using CydaVan.LocalModels;
using SiDadosServ.Helpers;
using FentaNia.Exceptions;

namespace SiDadosServ.Services
{
    public class DicService {
        public static async Task<List<ProdutosLocal>> GetProdCompletoSinc(DateTime dataDic, int skip = 0, int take = 0) {
            // A date earlier than the minimum from UtilDatasCliServ is raised to that minimum
            // before the query is built, so the server never receives an earlier date.
            if (dataDic < UtilDatasCliServ.GetDataMinima()) dataDic = UtilDatasCliServ.GetDataMinima();
            List<ProdutosLocal> itens = null;
            string api = "GetProdCompletoSinc";
            try {
                var client = UtilDadosServ.GetClient();
                string parms = string.Format("api/DicSinc/{0}?skip={1}", api, skip);
                // A take of zero or less leaves the parameter out, while skip is always sent. For
                // example, skip=0 and take=50 give
                // "api/DicSinc/GetProdCompletoSinc?skip=0&take=50".
                if (take > 0) {
                    parms += string.Format("&take={0}", take);
                }
                // Both dates use the same pattern with a space between date and time, and
                // dataAgoraRef carries the caller's local current time.
                parms += "&data=" + dataDic.ToString("yyyy-MM-dd HH:mm:ss")
                    + "&dataAgoraRef=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var result = await client.GetAsync(parms);
                if (result.IsSuccessStatusCode) {
                    string s = await result.Content.ReadAsStringAsync();
                    // An empty body leaves the result null rather than an empty list, so callers
                    // must handle null.
                    if (!String.IsNullOrEmpty(s)) {
                        itens = JsonConvert.DeserializeObject<List<ProdutosLocal>>(s);
                    }
                } else {
                    // A non-success status throws here, and the catch below wraps that exception
                    // like any other error.
                    result.EnsureSuccessStatusCode();
                }
            }
            catch (Exception e) {
                // The original exception is kept as the inner exception, so its cause and status
                // survive the rewrap.
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", e);
            }
            return itens;
        }

        /// <summary>
        /// Works like GetProdCompletoSinc, but the caller supplies the endpoint name and the items
        /// come back as ChaveValorDado.
        /// </summary>
        public static async Task<List<ChaveValorDado>> GetSinc(string api, DateTime dataDic, int skip = 0, int take = 0) {
            if (dataDic < UtilDatasCliServ.GetDataMinima()) dataDic = UtilDatasCliServ.GetDataMinima();
            List<ChaveValorDado> itens = null;
            try {
                var client = UtilDadosServ.GetClient();
                string parms = string.Format("api/DicSinc/{0}?skip={1}", api, skip);
                if (take > 0) {
                    parms += string.Format("&take={0}", take);
                }
                parms += "&data=" + dataDic.ToString("yyyy-MM-dd HH:mm:ss")
                    + "&dataAgoraRef=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var result = await client.GetAsync(parms);
                if (result.IsSuccessStatusCode) {
                    string s = await result.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(s)) {
                        itens = JsonConvert.DeserializeObject<List<ChaveValorDado>>(s);
                    }
                } else {
                    result.EnsureSuccessStatusCode();
                }
            }
            catch (Exception e) {
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", e);
            }
            return itens;
        }

        /// <summary>
        /// Queries api/Dic instead of api/DicSinc and filters by text rather than date. The value
        /// is URL-escaped and is left out when it is null or empty.
        /// </summary>
        public static async Task<List<ChaveValorDado>> Get(string api, string valor, int skip = 0, int take = 0) {
            List<ChaveValorDado> itens = null;
            try {
                var client = UtilDadosServ.GetClient();
                string parms = string.Format("api/Dic/{0}?skip={1}", api, skip);
                if (take > 0) {
                    parms += string.Format("&take={0}", take);
                }
                if (!string.IsNullOrEmpty(valor)) {
                    parms += "&valor=" + Uri.EscapeDataString(valor);
                }
                var result = await client.GetAsync(parms);
                if (result.IsSuccessStatusCode) {
                    string s = await result.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(s)) {
                        itens = JsonConvert.DeserializeObject<List<ChaveValorDado>>(s);
                    }
                } else {
                    result.EnsureSuccessStatusCode();
                }
            }
            catch (Exception e) {
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", e);
            }
            return itens;
        }

        /// <summary>
        /// Unlike the read methods, this method lets errors propagate unwrapped.
        /// </summary>
        public static async Task<ChaveValorDado> PostAsync(string postApi, ChaveValorDado ficha) {
            var client = UtilDadosServ.GetClient();
            string json = JsonConvert.SerializeObject(ficha);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var result = await client.PostAsync("api/Dic/" + postApi, content);
            if (result.IsSuccessStatusCode) {
                var s = await result.Content.ReadAsStringAsync();
                // An error payload is detected by finding the text "ErroValidacaoDado" in the raw
                // body. If no branch below throws, the method returns the original ficha
                // unchanged.
                if (s.Contains("ErroValidacaoDado")) {
                    var erroValidacao = JsonConvert.DeserializeObject<ErroValidacaoDado>(s);
                    if (erroValidacao != null) {
                        // A titulo of "v" marks validation messages, which are thrown as
                        // MsgValidacaoException. Otherwise, an exception carried in the payload is
                        // rethrown inside a new Exception.
                        if (erroValidacao.titulo == "v") {
                            throw new MsgValidacaoException("ATENÇÃO", erroValidacao.erros);
                        } else {
                            if (erroValidacao.exception != null) {
                                throw new Exception(erroValidacao.exception.Message, erroValidacao.exception);
                            }
                        }
                    }
                } else {
                    // The record sent is replaced by the one the server returned.
                    ficha = JsonConvert.DeserializeObject<ChaveValorDado>(s);
                }
            } else {
                result.EnsureSuccessStatusCode();
            }
            return ficha;
        }
    }
}
