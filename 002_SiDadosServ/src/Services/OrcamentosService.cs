/*
 * Reads and saves pre-sale quote records over HTTP, using the shared client from UtilDadosServ and
 * Newtonsoft JSON in both directions. The read method wraps any failure in ErroLoadServException
 * and returns null when the reply body is empty. The save method posts the record and returns the
 * server's version, or throws when a successful reply carries an error payload.
 */
using SiClientServ.MyModels;
using SiClientServ.MyModels.PreVendaOrcamento;
using SiDadosServ.Helpers;
using FentaNia.Exceptions;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace SiDadosServ.Services
{
    public class OrcamentosService
    {

        public static async Task<PreOrcaDado> GetOrcamentoById(long id)
        {
            PreOrcaDado ficha = null;
            try
            {
                HttpClient client = UtilDadosServ.GetClient();
                // The id goes in the query string, so id 42 requests
                // "api/Orcamentos/GetPreOrcaDado?id=42".
                HttpResponseMessage response = await client.GetAsync("api/Orcamentos/GetPreOrcaDado?id=" + id.ToString());
                if (response.IsSuccessStatusCode)
                {
                    String ret = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(ret))
                    {
                        ficha = Newtonsoft.Json.JsonConvert.DeserializeObject<PreOrcaDado>(ret);
                    }
                }
                else
                {
                    // For a non-success status this throws HttpRequestException, which the catch
                    // below wraps with the original as inner exception.
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
            return ficha;
        }

        public static async Task<PreOrcaDado> PostPreOrcaDadoAsync(PreOrcaDado ficha)
        {
            HttpClient client = UtilDadosServ.GetClient();

            String json = Newtonsoft.Json.JsonConvert.SerializeObject(ficha);
            var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

            HttpResponseMessage response = await client.PostAsync("api/Orcamentos/PostPreOrcaDado", content);
            if (response.IsSuccessStatusCode)
            {
                string ret = await response.Content.ReadAsStringAsync();
                // A 2xx reply can still hold an error object, found by searching the raw text for
                // its type name.
                if (ret.Contains("ErroValidacaoDado"))
                {
                    ErroValidacaoDado erro = Newtonsoft.Json.JsonConvert.DeserializeObject<ErroValidacaoDado>(ret);
                    if (erro != null)
                    {
                        // A title of "v" marks validation errors, whose list is raised as
                        // MsgValidacaoException.
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else
                        {
                            // With no exception attached, nothing is thrown and the record is
                            // returned as it was sent.
                            if (erro.exception != null)
                            {
                                throw new Exception(erro.exception.Message, erro.exception);
                            }
                        }
                    }
                }
                else
                {
                    ficha = Newtonsoft.Json.JsonConvert.DeserializeObject<PreOrcaDado>(ret);
                }
            }
            else
            {
                // Not caught here, so HttpRequestException reaches the caller unwrapped, unlike in
                // GetOrcamentoById.
                response.EnsureSuccessStatusCode();
            }
            return ficha;
        }

    }
}
