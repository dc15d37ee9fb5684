/*
 * Sends login credentials and list queries to an HTTP API through the client from
 * UtilDadosServ.GetClient, converting JSON with Newtonsoft.Json. LoginAsync posts the user and
 * password as a JSON body and turns an error payload into exceptions. The two list methods build
 * paged query strings and wrap any failure in ErroLoadServException. The methods are static and
 * keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using SiClientServ.MyModels.CadCli;
using Newtonsoft.Json;
using SiClientServ.MyModels;
using FentaNia.Exceptions;
using SiDadosServ.Helpers;
using SiClientServ.MyModels.Permissoes;

namespace SiDadosServ.Services
{
    public class LoginService
    {

        /// <summary>
        /// Returns the deserialized user when a success response's body lacks "ErroValidacaoDado".
        /// It returns null when an error payload has neither titulo "v" nor an exception, or
        /// deserializes to null. Nothing is wrapped here, so HttpRequestException and the
        /// exceptions thrown below reach the caller unchanged.
        /// </summary>
        public async static Task<UsuarioLoginDado> LoginAsync(String usuario, String senha)
        {
            var u = new UsuarioLoginDado()
            {
                usuario = usuario,
                senha = senha
            };

            var _client = UtilDadosServ.GetClient();
            var json = JsonConvert.SerializeObject(u);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await _client.PostAsync("api/Login/Login", content);

            if (response.IsSuccessStatusCode)
            {
                var json_result = await response.Content.ReadAsStringAsync();

                // The error shape is found by a plain substring search on the raw text, so any
                // success body containing that word takes this branch.
                if (json_result.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(json_result);
                    if (erro != null)
                    {
                        // A titulo of "v" becomes MsgValidacaoException with the erros list.
                        // Otherwise a server exception is rethrown with its message and kept as
                        // the inner exception.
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
                    return JsonConvert.DeserializeObject<UsuarioLoginDado>(json_result);
                }
            }
            else
            {
                // For a non-success status this throws HttpRequestException, so the null return
                // below is reached only through the error branch.
                response.EnsureSuccessStatusCode();
            }
           
            return null;
        }
        /// <param name="valor">string para localizar valores parciais por nome</param>
        public async static Task<List<UsuarioLoginDado>> GetListaUsuarios(String valor, int skip = 0, int take = 0)
        {
            // Stays null when the body is empty, so callers must handle null as well as a list.
            List<UsuarioLoginDado> lista = null;
            try
            {

                var _client = UtilDadosServ.GetClient();

                // skip is always sent, take only when positive and valor only when non-empty. For
                // example, skip 10, take 20 and valor "ana" give
                // "api/Login/GetListaUsuarios?skip=10&take=20&valor=ana", while take 0 omits take.
                string url = "api/Login/GetListaUsuarios?skip=" + skip; 
                if(take > 0)
                {
                    url += "&take=" + take;
                }
                if (!String.IsNullOrEmpty(valor))
                {
                    // EscapeDataString encodes characters such as spaces and ampersands, so "a b"
                    // becomes "a%20b" and cannot split the query.
                    url = url + "&valor=" + Uri.EscapeDataString(valor);
                }

                var response = await _client.GetAsync(url);

                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(json))
                    {
                        lista = JsonConvert.DeserializeObject<List<UsuarioLoginDado>>(json);
                    }
                }
                else
                {
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the HttpRequestException from EnsureSuccessStatusCode
                // and JSON errors, is rewrapped with the original as the inner exception.
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
            return lista;
        }

        /// <summary>
        /// Follows the same paging, filter and null rules as GetListaUsuarios, but against
        /// api/Login/GetPermissoes.
        /// </summary>
        public async static Task<List<PermissaoDado>> GetListaPermissoes(String valor, int skip = 0, int take = 0)
        {

            List<PermissaoDado> lista = null;
            try
            {
                var _client = UtilDadosServ.GetClient();

                string url = "api/Login/GetPermissoes?skip=" + skip;
                if (take > 0)
                {
                    url += "&take=" + take;
                }
                if (!String.IsNullOrEmpty(valor))
                {
                    url = url + "&valor=" + Uri.EscapeDataString(valor);
                }

                var response = await _client.GetAsync(url);

                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(json))
                    {
                        lista = JsonConvert.DeserializeObject<List<PermissaoDado>>(json);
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
            return lista;
        }

    }
}
