/*
 * Calls a REST API through the HttpClient returned by UtilDadosServ.GetClient, using relative
 * request paths. Each method handles the response the same way. A non-success status throws
 * through EnsureSuccessStatusCode. A success body that contains the text "ErroValidacaoDado" is
 * deserialized as ErroValidacaoDado and raised as MsgValidacaoException or a plain Exception. Only
 * GetMesaAberta reads a value from a normal body.
 */
using Newtonsoft.Json;
using SiClientServ.MyModels;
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
    public class MemoCashService
    {
        /// <summary>
        /// Sends the whole list as one JSON array. The success body is checked only for the error
        /// marker and is otherwise discarded.
        /// </summary>
        public static async Task PostMesaAsync(List<ChaveValorDado> ficha)
        {
            HttpClient client = UtilDadosServ.GetClient();

            string json = JsonConvert.SerializeObject(ficha);

            var content = new StringContent(json, Encoding.UTF8, "application/json");
            HttpResponseMessage httpResponse = await client.PostAsync("api/MemoCash/PostMesa", content);
            // For non-success statuses EnsureSuccessStatusCode throws HttpRequestException, so the
            // caller never sees a silent failure there.
            if (httpResponse.IsSuccessStatusCode)
            {
                //Obtém as informações de retorno
                string retorno = await httpResponse.Content.ReadAsStringAsync();
                //Convertendo para jSon
                if (retorno.Contains("ErroValidacaoDado"))
                {
                    // No exception is thrown if this yields null, or if titulo is not "v" and
                    // exception is null. In those cases the call returns as if it had succeeded.
                    ErroValidacaoDado erroVal = JsonConvert.DeserializeObject<ErroValidacaoDado>(retorno);
                    if (erroVal != null)
                    {
                        // A titulo of "v" marks a validation error whose erros are shown under the
                        // "ATENÇÃO" heading. Any other titulo falls back to rethrowing the server
                        // exception, keeping it as the inner exception.
                        if (erroVal.titulo == "v")
                            throw new MsgValidacaoException("ATENÇÃO", erroVal.erros);
                        else if (erroVal.exception != null)
                            throw new Exception(erroVal.exception.Message, erroVal.exception);
                    }
                }
            }
            else
                httpResponse.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// idPDV is an int, so it needs no escaping. A success body without the error marker is
        /// ignored.
        /// </summary>
        public static async Task GetImprimirPreVenda(string referencia, int idPDV)
        {
            // The reference is escaped so a '&' or '#' in it stays inside referencia.
            string url = $"api/MemoCash/GetImprimirMesa?referencia={Uri.EscapeDataString(referencia)}&idPDV={idPDV}";

            HttpClient client = UtilDadosServ.GetClient();

            HttpResponseMessage httpResponse = await client.GetAsync(url);

            if (httpResponse.IsSuccessStatusCode)
            {
                //Obtém as informações de retorno
                string retorno = await httpResponse.Content.ReadAsStringAsync();
                //Convertendo para jSon
                if (retorno.Contains("ErroValidacaoDado"))
                {
                    ErroValidacaoDado erroVal = JsonConvert.DeserializeObject<ErroValidacaoDado>(retorno);
                    if (erroVal != null)
                    {
                        if (erroVal.titulo == "v")
                            throw new MsgValidacaoException("ATENÇÃO", erroVal.erros);
                        else if (erroVal.exception != null)
                            throw new Exception(erroVal.exception.Message, erroVal.exception);
                    }
                }
            }
            else
                httpResponse.EnsureSuccessStatusCode();

        }

        /// <summary>
        /// Returns false unless a success body without the marker deserializes to a JSON boolean.
        /// For example, the body "true" gives true. An error body that triggers no throw also
        /// returns false.
        /// </summary>
        public static async Task<bool> GetMesaAberta(string referencia, string idPDV)
        {
            bool retorno = false;

            // Here idPDV is a string, so it is escaped like referencia.
            string url = $"api/MemoCash/GetMesaAberta?referencia={Uri.EscapeDataString(referencia)}&idPDV={Uri.EscapeDataString(idPDV)}";

            HttpClient client = UtilDadosServ.GetClient();

            HttpResponseMessage httpResponse = await client.GetAsync(url);
            if (httpResponse.IsSuccessStatusCode)
            {
                //Obtém as informações de retorno
                string strResult = await httpResponse.Content.ReadAsStringAsync();
                //Convertendo para jSon
                if (strResult.Contains("ErroValidacaoDado"))
                {
                    ErroValidacaoDado erroVal = JsonConvert.DeserializeObject<ErroValidacaoDado>(strResult);
                    if (erroVal != null)
                    {
                        if (erroVal.titulo == "v")
                            throw new MsgValidacaoException("ATENÇÃO", erroVal.erros);
                        else if (erroVal.exception != null)
                            throw new Exception(erroVal.exception.Message, erroVal.exception);
                    }
                }
                else
                {
                    // A body that is not a JSON boolean makes JsonConvert throw instead of
                    // returning false.
                    retorno = JsonConvert.DeserializeObject<bool>(strResult);
                }

            }
            else
                httpResponse.EnsureSuccessStatusCode();

            return retorno;

        }
    }
}
