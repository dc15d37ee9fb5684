/*
 * Fetches startup data for the mobile app from the API and returns the first item of the JSON
 * array it answers with. The result is null when the body is empty or the array has no items. Any
 * failure, including a non-success status, is rethrown as ErroLoadServException with the original
 * as the inner exception.
 */
using Newtonsoft.Json;
using SiClientServ.MyModels;
using SiDadosServ.Helpers;
using FentaNia.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace SiDadosServ.Services
{
    public class MobService
    {
        public async static Task<InicioAppMob> GetInicioAppMob()
        {
            InicioAppMob dado = null;

            try
            {
                var _client = UtilDadosServ.GetClient();
                var response = await _client.GetAsync("api/util?GetInicioAppMob");

                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(json))
                    {
                        // The endpoint answers with a list, and only its first element is kept.
                        var dados = JsonConvert.DeserializeObject<List<InicioAppMob>>(json);
                        if (dados.Any())
                        {
                            dado = dados.FirstOrDefault();
                        }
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
            return dado;
        }
    }
}
