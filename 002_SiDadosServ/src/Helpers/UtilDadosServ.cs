/*
 * Provides static helpers built on shared state in ConfigAcessoDados: a lazily built HttpClient, a
 * lookup of the local config row for the current server name, and the cached logged-in user with
 * an administrator check. GetUsuarioCurrent fills ConfigAcessoDados.usuarioCurrent from stored
 * JSON on first use, and VerificarUsuarioAdm relies on it. ConfigPrincLocalCurrent must be set
 * before GetUsuarioCurrent runs while no user is cached.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CydaVan.LocalModels;
using SQLite.Net.Async;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using SiClientServ.MyModels.CadCli;

namespace SiDadosServ.Helpers
{
    public class UtilDadosServ
    {
        public static HttpClient client;

        /// <summary>
        /// Creates the shared client lazily on first call and then always returns that instance; a
        /// later change to the configured server address is not picked up while the client is not
        /// null. An empty or bad address throws UriFormatException and leaves no client behind.
        /// </summary>
        public static HttpClient GetClient()
        {
            if (client == null)
            {
                string nomeServidor = "";
                if (ConfigAcessoDados.ConfigPrincLocalCurrent != null)
                {
                    nomeServidor = ConfigAcessoDados.ConfigPrincLocalCurrent.enderecoServidor;
                }

                client = new HttpClient { BaseAddress = new Uri(nomeServidor) };
            }

            return client;
        }


        /// <summary>
        /// Returns the first ConfigPrincLocal row whose nomeServidor equals
        /// ConfigAcessoDados.nomeServidorCurrent, or null when no row matches.
        /// </summary>
        public static async Task<ConfigPrincLocal> GetConfigPrinc(SQLiteAsyncConnection conn)
        {
            ConfigPrincLocal configPrincLocal = await
                        conn.Table<ConfigPrincLocal>().Where(it => it.nomeServidor==ConfigAcessoDados.nomeServidorCurrent).FirstOrDefaultAsync();

            return configPrincLocal;
        }

        public static UsuarioLoginDado GetUsuarioCurrent()
        {
            UsuarioLoginDado usuarioLoginDado = null;
            if (ConfigAcessoDados.usuarioCurrent == null)
            {
                if (!String.IsNullOrEmpty(ConfigAcessoDados.ConfigPrincLocalCurrent.usuarioObj))
                {
                    usuarioLoginDado = JsonConvert.DeserializeObject<UsuarioLoginDado>(ConfigAcessoDados.ConfigPrincLocalCurrent.usuarioObj);
                }
                // When usuarioObj is empty the cache stays null, so each later call re-reads the
                // stored JSON.
                ConfigAcessoDados.usuarioCurrent = usuarioLoginDado;
            }
            else
            {
                usuarioLoginDado = ConfigAcessoDados.usuarioCurrent;
            }
            return usuarioLoginDado;
        }

        public static bool VerificarUsuarioAdm()
        {
            UsuarioLoginDado usuarioLoginDado = GetUsuarioCurrent();
            if (usuarioLoginDado != null && usuarioLoginDado.perfis != null && usuarioLoginDado.perfis.Any())
            {
                // The match is exact and case-sensitive, and ConfigAcessoDados.adm is only set to
                // true here, never cleared when the check fails.
                bool adm = usuarioLoginDado.perfis.Any(it=> it.valor == "Administrador");
                if (adm)
                    ConfigAcessoDados.adm = true;
                return adm;
            }
            return false;
        }
    }
}
