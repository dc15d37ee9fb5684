/*
 * Looks up address data for a postal code by sending a GET to the Cep endpoint through the shared
 * HTTP client, then deserializes the JSON reply into a Cep. It returns null on an empty body.
 * Every failure, including a non-success status, is rethrown as ErroLoadServException.
 */
using Newtonsoft.Json;
using SiClientServ.MyModels.Cep;
using SiDadosServ.Helpers;
using FentaNia.Exceptions;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace SiDadosServ.Services
{
    public class CepService
    {
        public static async Task<Cep> GetCep(string cep)
        {
            Cep ret = null;

            try
            {
                HttpClient client = UtilDadosServ.GetClient();

                // cep is appended without escaping, so it is sent exactly as given.
                var response = await client.GetAsync("api/Cep/GetCep?cep=" + cep);

                if (response.IsSuccessStatusCode)
                {
                    string resposta = await response.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(resposta))
                    {
                        ret = JsonConvert.DeserializeObject<Cep>(resposta);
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

            return ret;
        }
    }
}
