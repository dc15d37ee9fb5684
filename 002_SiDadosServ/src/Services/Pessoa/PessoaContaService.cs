/*
 * Requests the account data of one person by id from the server's PessoaConta endpoint and
 * deserializes it into a PessoaContaDado.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using SiClientServ.Interfaces;
using SiClientServ.MyModels;
using SiClientServ.MyModels.Pessoa;
using SiDadosServ.Helpers;
using FentaNia.Exceptions;
using System.Threading.Tasks;
using CydaVan.LocalModels;

namespace SiDadosServ.Services.Pessoa
{
    public class PessoaContaService 
    {
        public static async Task<PessoaContaDado> GetPessoaContaDado(int idPessoa)
        {
            PessoaContaDado dado = null;
            try
            {
                var client = UtilDadosServ.GetClient();
                // comandos do server
                HttpResponseMessage res = await client.GetAsync("api/PessoaConta/GetPessoaConta?idPessoa=" + idPessoa);
                // Unlike GetItens in the base services, a non-success status is not raised here.
                // The method returns null, just as it does for an empty body.
                if (res.IsSuccessStatusCode)
                {
                    string strContent = await res.Content.ReadAsStringAsync();
                    if(!String.IsNullOrEmpty(strContent))
                        dado = JsonConvert.DeserializeObject<PessoaContaDado>(strContent);
                }
            }
            catch (Exception ex)
            {
                // Connection and deserialization errors are wrapped, with the cause kept as the
                // inner exception.
                throw new ErroLoadServException("DIFICULDADE", "Dificuldade ao obter Dados", ex);

            }
            return dado;
        }
    }
}
