/*
 * Builds a table memo from keyboard input and posts it to the server as an ordered key/value list.
 * Every handler runs its step through Executar, which opens the local connection on first use,
 * drops overlapping steps and turns exceptions into text in txtMsg. Accepting a table clears the
 * list and puts "mesa" first, the attendant goes second, and products and compositions follow in
 * typing order. Codes are looked up only in rows synced for the server that was current when the
 * form was built.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CydaVan.LocalModels;
using FentaNia;
using FentaNia.Exceptions;
using SiClientServ.MyModels;
using SiDadosServ;
using SiDadosServ.Services;
using SQLite.Net.Async;

namespace SiMemoCash
{
    /// <summary>
    /// The memo screen: a table, its attendant and products, looked up in the local copy that
    /// MainWindow syncs, sent to the server as key/value entries ("mesa", "vendedor", "produto",
    /// "composicao").
    /// </summary>
    public partial class MemoCashForm : Window
    {
        /// <summary>
        /// Null until Executar opens it on the first step; a failed open leaves it null, so the
        /// next step tries again.
        /// </summary>
        private SQLiteAsyncConnection conn;

        private readonly InfoDado info = new InfoDado();

        /// <summary>
        /// Read once when the form is built; a later change of the current server does not reach
        /// these lookups.
        /// </summary>
        private readonly string nomeServidor = ConfigAcessoDados.nomeServidorCurrent;

        public MemoCashForm()
        {
            InitializeComponent();
            // The list is redrawn by Items.Refresh at the end of each Executar step, not as
            // entries change.
            lstEntradas.ItemsSource = info.listaEntradas;
            txtMesa.Focus();
        }

        /// <summary>
        /// Runs one step while ocupado, so a second Enter or click waits for the server; its
        /// failure is shown in txtMsg. A step of the memo itself needs its table first.
        /// </summary>
        private async Task Executar(Func<Task> acao, string msgErro, bool exigeMesa = false)
        {
            // A step begun while another is still running is dropped, not queued; that key press
            // or click does nothing.
            if (info.ocupado)
            {
                return;
            }
            info.ocupado = true;
            txtMsg.Text = "";
            try
            {
                if (conn == null)
                {
                    conn = await UtilLocal.GetConnAsync();
                }
                // info.mesa is set only when a table is accepted, so steps that add to the memo
                // stop here until then.
                if (exigeMesa && info.mesa == null)
                {
                    txtMsg.Text = Constantes.MSG_INFORME_MESA;
                }
                else
                {
                    await acao();
                }
            }
            catch (MsgValidacaoException exValidacao)
            {
                // Validation failures show their own text; any other exception shows the message
                // the caller passed in.
                txtMsg.Text = exValidacao.msg;
            }
            catch (Exception)
            {
                txtMsg.Text = msgErro;
            }
            finally
            {
                // Runs after early returns and exceptions too, so the busy flag is always cleared
                // and the list redrawn.
                info.ocupado = false;
                lstEntradas.Items.Refresh();
            }
        }

        private async void txtMesa_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }
            await Executar(async () =>
            {
                string mesa = txtMesa.Text.Trim();
                if (string.IsNullOrEmpty(mesa))
                {
                    txtMsg.Text = Constantes.MSG_INFORME_MESA;
                    return;
                }
                bool aberta = await MemoCashService.GetMesaAberta(mesa, (string)Properties.Settings.Default["pdv"]);
                // An open table is refused only when joining is off; with joining on, it is
                // accepted like a closed one.
                if (aberta && (bool)Properties.Settings.Default["naoPermitirJuntar"])
                {
                    txtMsg.Text = "Mesa " + mesa + " já está aberta";
                    return;
                }
                // Accepting a table discards any unsent entries and puts "mesa" at index 0, which
                // the attendant's Insert at index 1 relies on.
                info.listaEntradas.Clear();
                info.mesa = mesa;
                info.aberta = aberta;
                info.listaEntradas.Add(new ChaveValorDado { chave = "mesa", valor = mesa });
                txtAtendente.Focus();
            }, Constantes.MSG_ERRO_LOAD);
        }

        private async void txtAtendente_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }
            await Executar(async () =>
            {
                string codigo = txtAtendente.Text.Trim();
                // Removed before the lookup, so a new code replaces the attendant and an unknown
                // code leaves none.
                info.listaEntradas.RemoveAll(it => it.chave == "vendedor");
                if (!string.IsNullOrEmpty(codigo))
                {
                    // Attendants are the "pessoaDic" rows synced for this server, matched on
                    // chaveStr; chaveInt becomes the id that is sent.
                    DicionariosLocal vend = await conn.Table<DicionariosLocal>().Where(it => it.nomeServidor == nomeServidor && it.idDic == "pessoaDic" && it.chaveStr == codigo).FirstOrDefaultAsync();
                    if (vend == null)
                    {
                        txtMsg.Text = Constantes.MSG_SELECIONE_USUARIO;
                        return;
                    }
                    // The attendant follows the table entry.
                    info.listaEntradas.Insert(1, new ChaveValorDado { chave = "vendedor", idInfo = vend.chaveInt, valor = vend.descricao });
                }
                else if ((bool)Properties.Settings.Default["atendenteObrigatorio"])
                {
                    txtMsg.Text = Constantes.MSG_SELECIONE_USUARIO;
                    return;
                }
                txtProduto.Focus();
            }, Constantes.MSG_ERRO_LOAD, true);
        }

        private void txtProduto_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter only moves on; the product is looked up when its quantity is confirmed.
            if (e.Key == Key.Enter)
            {
                txtQuant.Focus();
                txtQuant.SelectAll();
            }
        }

        private async void txtQuant_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }
            await Executar(async () =>
            {
                string codigo = txtProduto.Text.Trim();
                ProdutosLocal prod = await conn.Table<ProdutosLocal>().Where(it => it.nomeServidor == nomeServidor && it.codigo == codigo).FirstOrDefaultAsync();
                if (prod == null)
                {
                    txtMsg.Text = Constantes.MSG_PROD_NAO_ENCONTRADO;
                    return;
                }
                int quant;
                // A blank, non-numeric, zero or negative quantity becomes 1: "abc", "0" and "-2"
                // give 1, while "3" stays 3.
                if (!int.TryParse(txtQuant.Text, out quant) || quant <= 0)
                {
                    quant = 1;
                }
                // total carries the unit price, not quant times price: 3 units at 4.50 go as quant
                // 3, total 4.50.
                info.listaEntradas.Add(new ChaveValorDado { chave = "produto", idInfo = prod.idProdutos, valor = prod.descricao, quant = quant, total = prod.valorVenda });
                txtProduto.Text = "";
                txtQuant.Text = "1";
                txtProduto.Focus();
            }, Constantes.MSG_ERRO_LOAD, true);
        }

        /// <summary>
        /// A composition goes with the last product typed.
        /// </summary>
        private async void txtComposicao_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }
            await Executar(async () =>
            {
                // Products are added only after a table is accepted, so this check also covers the
                // table.
                if (!info.listaEntradas.Any(it => it.chave == "produto"))
                {
                    txtMsg.Text = Constantes.MSG_SELECIONE_ITEM;
                    return;
                }
                string codigo = txtComposicao.Text.Trim();
                DicionariosLocal comp = await conn.Table<DicionariosLocal>().Where(it => it.nomeServidor == nomeServidor && it.idDic == "compPesqDic" && it.chaveStr == codigo).FirstOrDefaultAsync();
                if (comp == null)
                {
                    txtMsg.Text = "Composição não localizada";
                    return;
                }
                // Appended at the end, so it follows the product most recently added.
                info.listaEntradas.Add(new ChaveValorDado { chave = "composicao", idInfo = comp.chaveInt, valor = comp.descricao });
                txtComposicao.Text = "";
            }, Constantes.MSG_ERRO_LOAD);
        }

        private async void btnEnviar_Click(object sender, RoutedEventArgs e)
        {
            await Executar(async () =>
            {
                // The required attendant is checked on the list itself before sending.
                if ((bool)Properties.Settings.Default["atendenteObrigatorio"] && !info.listaEntradas.Any(it => it.chave == "vendedor"))
                {
                    txtMsg.Text = Constantes.MSG_SELECIONE_USUARIO;
                    return;
                }
                // The memo is cleared only after the post returns; if the post throws, the entries
                // stay for another try and MSG_ERRO_SAVE is shown.
                await MemoCashService.PostMesaAsync(info.listaEntradas);
                // The memo is cleared for the next table.
                info.listaEntradas.Clear();
                info.mesa = null;
                info.aberta = false;
                txtMesa.Text = "";
                txtAtendente.Text = "";
                txtMsg.Text = Constantes.MSG_SALVO_SUCESSO;
                txtMesa.Focus();
            }, Constantes.MSG_ERRO_SAVE, true);
        }

        private async void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            await Executar(async () =>
            {
                if ((bool)Properties.Settings.Default["naoPermitirImprimirListagem"])
                {
                    txtMsg.Text = "Impressão da listagem não permitida";
                    return;
                }
                // Falls back to the typed text when no table has been accepted, so a table can be
                // printed without starting a memo.
                string mesa = info.mesa ?? txtMesa.Text.Trim();
                if (string.IsNullOrEmpty(mesa))
                {
                    txtMsg.Text = Constantes.MSG_INFORME_MESA;
                    return;
                }
                // A non-numeric pdv setting makes Convert.ToInt32 throw, which shows
                // MSG_ERRO_LOAD.
                await MemoCashService.GetImprimirPreVenda(mesa, Convert.ToInt32((string)Properties.Settings.Default["pdv"]));
            }, Constantes.MSG_ERRO_LOAD);
        }
    }
}
