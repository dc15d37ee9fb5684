/*
 * Wraps the api/PreVendas HTTP endpoints as static async calls that serialize arguments with
 * Newtonsoft.Json and deserialize the replies. Each call gets its client from
 * UtilDadosServ.GetClient. Three calls first read the current server's ObjetosLocal row stored
 * under ConstantesLocais.ecfCurrent in the local database. When that row holds a stored ECFDado,
 * they tag the request with its id. GetNumeroPrevendaDado, GetPreVendasByReferecia,
 * PostDelMesaDado, GetPreVendaById and the two print calls wrap any failure in
 * ErroLoadServException. The other calls let exceptions through and check each successful body for
 * an ErroValidacaoDado payload, which they turn into MsgValidacaoException or Exception.
 */
using Newtonsoft.Json;
using SiClientServ.MyModels;
using SiClientServ.MyModels.InicioApp;
using SiClientServ.MyModels.PreVendaOrcamento;
using SiClientServ.MyModels.PreVendas;
using CydaVan.Helpers;
using CydaVan.LocalModels;
using SiDadosServ.Helpers;
using FentaNia;
using FentaNia.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace SiDadosServ.Services
{
    /// <summary>
    /// Holds no state of its own. The server name and the terminal row are read again on every
    /// call, so a change to ConfigAcessoDados.nomeServidorCurrent applies from the next request.
    /// </summary>
    public class PreVendasService
    {
        /// <summary>
        /// Fetches the NumeroPrevendaDado list, scoped to the current terminal when one is stored
        /// locally. Otherwise the endpoint is called with no idECF parameter.
        /// </summary>
        public static async Task<List<NumeroPrevendaDado>> GetNumeroPrevendaDado()
        {
            // Stays null when the server answers with an empty body, so callers must handle null
            // as well as an empty list.
            List<NumeroPrevendaDado> fichas = null;
            try
            {
                string nomeServidor = ConfigAcessoDados.nomeServidorCurrent;

                string uri = "api/PreVendas/GetNumeroPrevendaDado";

                var conn = await UtilLocal.GetConnAsync();
                // Matches on both the server name and the ecfCurrent key, so each configured
                // server keeps its own terminal record. FirstOrDefaultAsync yields null when no
                // row exists, and the request then goes out untagged.
                var obLocal = await conn.Table<ObjetosLocal>().Where(it => it.nomeServidor == nomeServidor && it.id == ConstantesLocais.ecfCurrent).FirstOrDefaultAsync();
                if (obLocal != null)
                    if (!String.IsNullOrEmpty(obLocal.objeto))
                    {
                        var ecfDado = JsonConvert.DeserializeObject<ECFDado>(obLocal.objeto);
                        // A stored ECFDado with id 3 gives
                        // "api/PreVendas/GetNumeroPrevendaDado?idECF=3". The "?" is used because
                        // the base path has no query yet.
                        uri += $"?idECF={ecfDado.id}";
                    }

                var client = UtilDadosServ.GetClient();
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string st = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(st))
                    {
                        fichas = JsonConvert.DeserializeObject<List<NumeroPrevendaDado>>(st);
                    }
                }
                else
                {
                    // Throws HttpRequestException for a non-success status. The catch below turns
                    // it into ErroLoadServException, so callers never see the raw HTTP error.
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                // Any failure in the block, including local database errors and JSON errors,
                // surfaces as this single exception, with the original kept as the inner
                // exception.
                throw new FentaNia.Exceptions.ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
            return fichas;
        }

        /// <summary>
        /// Same terminal tagging as GetNumeroPrevendaDado. The referencia value is escaped, so
        /// characters like "&amp;" or "#" in it reach the server as part of it.
        /// </summary>
        public static async Task<List<MesaDado>> GetPreVendasByReferecia(string referencia)
        {
            List<MesaDado> fichas = null;
            try
            {
                string nomeServidor = ConfigAcessoDados.nomeServidorCurrent;

                string uri = $"api/PreVendas/GetPreVendasByReferecia?referencia={Uri.EscapeDataString(referencia)}";

                var conn = await UtilLocal.GetConnAsync();
                var obLocal = await conn.Table<ObjetosLocal>().Where(it => it.nomeServidor == nomeServidor && it.id == ConstantesLocais.ecfCurrent).FirstOrDefaultAsync();
                if (obLocal != null)
                    if (!String.IsNullOrEmpty(obLocal.objeto))
                    {
                        var ecfDado = JsonConvert.DeserializeObject<ECFDado>(obLocal.objeto);
                        // Appends with "&" because the referencia parameter already opened the
                        // query string. For example, referencia "A 1" and id 3 give
                        // "?referencia=A%201&idECF=3".
                        uri += $"&idECF={ecfDado.id}";
                    }

                var client = UtilDadosServ.GetClient();
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string st = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(st))
                    {
                        fichas = JsonConvert.DeserializeObject<List<MesaDado>>(st);
                    }
                }
                else
                {
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                throw new FentaNia.Exceptions.ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
            return fichas;
        }

        /// <summary>
        /// Not wrapped in try/catch, so local database, network and JSON exceptions reach the
        /// caller unchanged.
        /// </summary>
        public static async Task<ItemMesaDado> PostAddItemMesaDado(ItemMesaDado ficha)
        {
            ItemMesaDado fichaRet = null;
            var client = UtilDadosServ.GetClient();

            string nomeServidor = ConfigAcessoDados.nomeServidorCurrent;

            var conn = await UtilLocal.GetConnAsync();
            var obLocal = await conn.Table<ObjetosLocal>().Where(it => it.nomeServidor == nomeServidor && it.id == ConstantesLocais.ecfCurrent).FirstOrDefaultAsync();
            if (obLocal != null)
                if (!String.IsNullOrEmpty(obLocal.objeto))
                {
                    var ecfDado = JsonConvert.DeserializeObject<ECFDado>(obLocal.objeto);
                    // Writes the terminal id into the caller's own object before sending, so the
                    // caller's ficha keeps the new idECF after the call.
                    ficha.idECF = ecfDado.id;
                }

            string st = JsonConvert.SerializeObject(ficha);
            var content = new StringContent(st, System.Text.Encoding.UTF8, "application/json");
            var response = await client.PostAsync("api/PreVendas/AddItemMesaDado", content);
            if (response.IsSuccessStatusCode)
            {
                var resposta = await response.Content.ReadAsStringAsync();
                // A successful status can still carry an error. Any reply whose text contains
                // "ErroValidacaoDado" is read as an error object instead of the item.
                if (resposta.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(resposta);
                    if (erro != null)
                    {
                        // A titulo of "v" marks a validation failure, which is shown to the user
                        // through MsgValidacaoException with the server's erros.
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            // Any other error with exception details is rethrown as a plain
                            // Exception that carries the server's message.
                            throw new Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
                else
                {
                    fichaRet = JsonConvert.DeserializeObject<ItemMesaDado>(resposta);
                }
            }
            else
            {
                response.EnsureSuccessStatusCode();
            }

            // Null when the error body has neither titulo "v" nor an exception, because no branch
            // then assigns a value.
            return fichaRet;
        }

        /// <summary>
        /// Sends the DeleteMesa as JSON without a terminal tag and returns nothing. Success means
        /// only that no exception was thrown.
        /// </summary>
        public static async Task PostDelItemMesaDado(DeleteMesa ficha)
        {
            var client = UtilDadosServ.GetClient();

            string st = JsonConvert.SerializeObject(ficha);
            var content = new StringContent(st, System.Text.Encoding.UTF8, "application/json");
            var response = await client.PostAsync("api/PreVendas/PostDelItemMesaDado", content);
            if (response.IsSuccessStatusCode)
            {
                var resposta = await response.Content.ReadAsStringAsync();
                if (resposta.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(resposta);
                    if (erro != null)
                    {
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            throw new Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
            }
            else
            {
                response.EnsureSuccessStatusCode();
            }
        }

        /// <summary>
        /// Despite its name, this issues a GET to GetDelMesaDado, with the id in the query string.
        /// </summary>
        public static async Task PostDelMesaDado(long idPreVenda)
        {
            try
            {
                var client = UtilDadosServ.GetClient();

                string uri = $"api/PreVendas/GetDelMesaDado?idPreVenda={idPreVenda}";
                var response = await client.GetAsync(uri);
                // Any successful reply body is ignored; only the status code matters here.
                if (response.IsSuccessStatusCode)
                {
                }
                else
                {
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                throw new FentaNia.Exceptions.ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
        }

        /// <summary>
        /// Asks the server to print; the given printer and company ids go in the query. Only the
        /// status code is checked, and the body is not read.
        /// </summary>
        public static async Task GetImprimirPreVenda(long idPreVendas, int idImpNaoFiscal, int idEmp)
        {
            try
            {
                string uri = $"api/PreVendas/GetImprimirPreVenda?idPreVendas={idPreVendas}&idImpNaoFiscal={idImpNaoFiscal}&idEmp={idEmp}";
                var client = UtilDadosServ.GetClient();
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                }
                else
                {
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                throw new FentaNia.Exceptions.ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
        }

        /// <summary>
        /// Same as GetImprimirPreVenda but calls the kitchen reprint endpoint, with the same three
        /// query parameters and the same error wrapping.
        /// </summary>
        public static async Task GetReImprimirPreVendaCozinha(long idPreVendas, int idImpNaoFiscal, int idEmp)
        {
            try
            {
                string uri = $"api/PreVendas/GetReImprimirPreVendaCozinha?idPreVendas={idPreVendas}&idImpNaoFiscal={idImpNaoFiscal}&idEmp={idEmp}";
                var client = UtilDadosServ.GetClient();
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                }
                else
                {
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                throw new FentaNia.Exceptions.ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
        }

        /// <summary>
        /// Posts the whole item list as one JSON array, so a single request covers every item.
        /// Errors are not wrapped: HTTP failures and ErroValidacaoDado replies reach the caller
        /// directly.
        /// </summary>
        public static async Task PostImprimirPreVendasCozinha(List<ItemMesaDado> listaItens)
        {
            var client = UtilDadosServ.GetClient();
            string st = JsonConvert.SerializeObject(listaItens);
            var content = new StringContent(st, System.Text.Encoding.UTF8, "application/json");
            string uri = "api/PreVendas/PostImprimirPreVendasCozinha";
            var response = await client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var resposta = await response.Content.ReadAsStringAsync();
                if (resposta.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(resposta);
                    if (erro != null)
                    {
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            throw new Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
            }
            else
            {
                response.EnsureSuccessStatusCode();
            }
        }

        /// <summary>
        /// Returns the server's reply text unchanged, with no JSON parsing on the success path.
        /// </summary>
        public static async Task<string> GetRenomearPreVenda(string nomeAtual, string nomeNovo)
        {
            string ret = "";
            var client = UtilDadosServ.GetClient();

            // Both names are escaped, so a name with spaces, "&", "=" or "#" reaches the server whole.
            string uri = "api/PreVendas/GetAlterarNomeMesa?nomeAtual=" + Uri.EscapeDataString(nomeAtual) + "&nomeNovo=" + Uri.EscapeDataString(nomeNovo);
            var response = await client.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                string resposta = await response.Content.ReadAsStringAsync();
                if (resposta.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(resposta);
                    if (erro != null)
                    {
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            throw new Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
                else
                {
                    // The whole response string becomes the result, including any quotes the
                    // server wrote around it.
                    ret = resposta;
                }
            }
            else
            {
                response.EnsureSuccessStatusCode();
            }
            // Still "" when an ErroValidacaoDado reply has neither titulo "v" nor an exception.
            return ret;
        }

        /// <summary>
        /// Loads a single PreOrcaDado by id. The result is null when the server sends an empty
        /// body, and any failure becomes ErroLoadServException.
        /// </summary>
        public static async Task<PreOrcaDado> GetPreVendaById(long id)
        {
            PreOrcaDado ficha = null;
            try
            {
                var client = UtilDadosServ.GetClient();
                var response = await client.GetAsync($"api/PreVendas/GetPreOrcaDado?id={id}");
                if (response.IsSuccessStatusCode)
                {
                    string st = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(st))
                    {
                        ficha = JsonConvert.DeserializeObject<PreOrcaDado>(st);
                    }
                }
                else
                {
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                throw new FentaNia.Exceptions.ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
            return ficha;
        }

        /// <summary>
        /// Saves the PreOrcaDado and returns the server's version of it, which replaces the local
        /// reference on success.
        /// </summary>
        public static async Task<PreOrcaDado> PostPreOrcaDadoAsync(PreOrcaDado ficha)
        {
            var client = UtilDadosServ.GetClient();

            string st = JsonConvert.SerializeObject(ficha);
            var content = new StringContent(st, System.Text.Encoding.UTF8, "application/json");
            var response = await client.PostAsync("api/PreVendas/PostPreOrcaDado", content);
            if (response.IsSuccessStatusCode)
            {
                var resposta = await response.Content.ReadAsStringAsync();
                if (resposta.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(resposta);
                    if (erro != null)
                    {
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            throw new Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
                else
                {
                    ficha = JsonConvert.DeserializeObject<PreOrcaDado>(resposta);
                }
            }
            else
            {
                response.EnsureSuccessStatusCode();
            }
            // If an ErroValidacaoDado reply matches neither branch, the argument is returned
            // unchanged rather than null.
            return ficha;
        }
    }
}
