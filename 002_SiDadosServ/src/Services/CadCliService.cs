/*
 * Wraps calls to an HTTP API under "api/CadCli" and maps response text into model objects, with
 * each static method getting a client from UtilDadosServ.GetClient and sending one GET, POST or
 * DELETE. The check, post, delete, login and password methods share one reply rule: a success body
 * containing "ErroValidacaoDado" is parsed as an error payload and thrown, and any other success
 * body is the result. The two read methods instead wrap every failure in ErroLoadServException. No
 * state is kept between calls.
 */
using Newtonsoft.Json;
using SiClientServ.MyModels;
using SiClientServ.MyModels.CadCli;
using SiDadosServ.Helpers;
using FentaNia.Exceptions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace SiDadosServ.Services
{
    public class CadCliService
    {
        /// <summary>
        /// Returns true on every path that does not throw, including a non-success status, so
        /// callers learn of a failed check only through the exceptions raised from the error
        /// payload.
        /// </summary>
        public static async Task<bool> GetVerificarDado(int verificacao, string dado)
        {
            bool verifica = true;
            var client = UtilDadosServ.GetClient();
            // The value is escaped so characters such as '&', '#' or '+' stay inside dado.
            var response = await client.GetAsync("api/CadCli/VerificarDado?" +
                                                                 "verificacao=" + verificacao +
                                                                 "&dado=" + Uri.EscapeDataString(dado));
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                // This is a plain substring test on the raw body, so any body that contains this
                // text anywhere takes the error path.
                if (content.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(content);
                    if (erro != null)
                    {
                        // Only a titulo of exactly "v" (ordinal, case-sensitive) becomes
                        // MsgValidacaoException carrying erros; any other titulo moves on to the
                        // exception check.
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            // The payload's deserialized exception becomes the inner exception. If
                            // titulo is not "v" and exception is null, nothing is thrown and the
                            // method falls through to its return.
                            throw new System.Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
                else
                    verifica = true;
            }
            else
            {
                // Unlike the other methods here, a non-success status is not escalated and still
                // yields true.
                verifica = true;
            }
            return verifica;
        }

        /// <summary>
        /// Returns null when the body is empty. Failures are caught below, including the
        /// HttpRequestException from EnsureSuccessStatusCode and JSON parse errors, and rethrown as
        /// one ErroLoadServException.
        /// </summary>
        public static async Task<CadCliGeral> GetCliGeral(int id)
        {
            CadCliGeral ficha = null;
            try
            {
                var client = UtilDadosServ.GetClient();
                var response = await client.GetAsync("api/CadCli/GetCadCli?id=" + id);
                // On a non-success status the else branch calls EnsureSuccessStatusCode, which
                // throws so the catch can wrap it. The id is an int, so it needs no escaping in
                // the query.
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(content))
                        ficha = JsonConvert.DeserializeObject<CadCliGeral>(content);
                }
                else
                    response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception so its cause stays
                // available to callers.
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
            return ficha;
        }

        /// <summary>
        /// An empty body gives null, not an empty list; a body of "[]" gives an empty list.
        /// </summary>
        public static async Task<List<CadCliEnd>> GetEnds(int id)
        {
            List<CadCliEnd> ends = null;
            try
            {
                var client = UtilDadosServ.GetClient();
                var response = await client.GetAsync("api/CadCli/GetEnds?id=" + id);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(content))
                        ends = JsonConvert.DeserializeObject<List<CadCliEnd>>(content);
                }
                else
                    response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);
            }
            return ends;
        }

        /// <summary>
        /// Not wrapped in try, so HttpRequestException and JSON errors reach the caller unchanged.
        /// On success the server's deserialized object replaces the argument; if an error payload
        /// is parsed but neither branch throws, the original ficha is returned as sent.
        /// </summary>
        public static async Task<CadCliGeral> PostCadCliGeralAsync(CadCliGeral ficha)
        {
            var client = UtilDadosServ.GetClient();
            var json = JsonConvert.SerializeObject(ficha);
            var cont = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await client.PostAsync("api/CadCli/PostCadCliGeral", cont);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();

                if (content.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(content);
                    if (erro != null)
                    {
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            throw new System.Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
                else
                    ficha = JsonConvert.DeserializeObject<CadCliGeral>(content);
            }
            else
                response.EnsureSuccessStatusCode();
            return ficha;
        }

        /// <summary>
        /// Same flow as PostCadCliGeralAsync: the server's CadCliEnd is returned on success, and
        /// the passed end is returned when an error payload does not throw.
        /// </summary>
        public static async Task<CadCliEnd> PostCadCliEndAsync(CadCliEnd end)
        {
            var client = UtilDadosServ.GetClient();
            var json = JsonConvert.SerializeObject(end);
            var cont = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await client.PostAsync("api/CadCli/PostCadCliEnd", cont);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();

                if (content.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(content);
                    if (erro != null)
                    {
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            throw new System.Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
                else
                    end = JsonConvert.DeserializeObject<CadCliEnd>(content);
            }
            else
                response.EnsureSuccessStatusCode();
            return end;
        }

        /// <summary>
        /// A success body without the marker is parsed as a JSON boolean, so "true" gives true and
        /// "false" gives false.
        /// </summary>
        public static async Task<bool> DeleteCadCliEndAsync(int idPessoa, string idEnd)
        {
            var client = UtilDadosServ.GetClient();
            var response = await client.DeleteAsync("api/CadCli/DelCadCliEnd?idPessoa=" + idPessoa + "&idEnd=" + idEnd);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();

                if (content.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(content);
                    if (erro != null)
                    {
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            throw new System.Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
                else
                    return JsonConvert.DeserializeObject<bool>(content);
            }
            else
                response.EnsureSuccessStatusCode();
            // Reached only when an error payload was parsed but threw nothing, because a
            // non-success status throws first.
            return false;
        }

        /// <summary>
        /// The credentials travel in the JSON body of a POST, not in the query string. The returned
        /// object is whatever the server sends back, deserialized as UsuarioLoginDado.
        /// </summary>
        public static async Task<UsuarioLoginDado> LoginAsync(string usuario, string senha)
        {
            var login = new UsuarioLoginDado
            {
                usuario = usuario,
                senha = senha
            };
            var client = UtilDadosServ.GetClient();
            var json = JsonConvert.SerializeObject(login);
            var cont = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await client.PostAsync("api/CadCli/Login", cont);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();

                if (content.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(content);
                    if (erro != null)
                    {
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            throw new System.Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
                else
                    return JsonConvert.DeserializeObject<UsuarioLoginDado>(content);
            }
            else
                response.EnsureSuccessStatusCode();
            // Null here means an error payload was found but carried neither titulo "v" nor an
            // exception.
            return null;
        }

        /// <summary>
        /// confSenha is sent as confirmaSenha; this method does not compare it with novaSenha
        /// itself. Any success body without the marker yields true, and that body's content is
        /// otherwise not read.
        /// </summary>
        public static async Task<bool> AlterarSenhaAsync(string senhaAtual, string novaSenha, string confSenha, int idPessoa)
        {
            var alterarSenha = new AlterarSenhaDado
            {
                senhaAtual = senhaAtual,
                novaSenha = novaSenha,
                confirmaSenha = confSenha,
                idPessoa = idPessoa
            };
            var client = UtilDadosServ.GetClient();
            var json = JsonConvert.SerializeObject(alterarSenha);
            var cont = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await client.PostAsync("api/CadCli/AlterarSenha", cont);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();

                if (content.Contains("ErroValidacaoDado"))
                {
                    var erro = JsonConvert.DeserializeObject<ErroValidacaoDado>(content);
                    if (erro != null)
                    {
                        if (erro.titulo == "v")
                        {
                            throw new MsgValidacaoException("ATENÇÃO", erro.erros);
                        }
                        else if (erro.exception != null)
                        {
                            throw new System.Exception(erro.exception.Message, erro.exception);
                        }
                    }
                }
                else
                    return true;
            }
            else
                response.EnsureSuccessStatusCode();
            // False only when an error payload was parsed and threw nothing; a non-success status
            // throws before this line.
            return false;
        }
    }
}
