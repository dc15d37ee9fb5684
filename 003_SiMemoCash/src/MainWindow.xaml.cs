/*
 * This window's code loads the local configuration and opens an async SQLite connection. It then
 * copies three data sets from a server into local tables: people and compositions become
 * DicionariosLocal rows tagged with a dictionary id, and products become ProdutosLocal rows. Each
 * sync method reads its last sync date from DicionarioDatasLocal, pages through the service with
 * the shared skip and take fields, writes the rows, and stores the time the run began. The shared
 * ocupado flag lets one sync run at a time, and a sync entered while it is set returns without
 * doing anything. SincronizarTudo runs all three in sequence and then opens the memo form, while
 * buttons and a timer start single syncs through AvisarFalha.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SQLite.Net;
using SQLite.Net.Async;
using SiClientServ.Helpers;
using SiClientServ.MyModels;
using CydaVan.LocalModels;
using SiDadosServ;
using SiDadosServ.Services;
using SiMemoCash.Properties;
using FentaNia;
using FentaNia.Exceptions;

namespace SiMemoCash
{
public partial class MainWindow : Window
{
	/// <summary>
	/// Set in Iniciar after the configuration is loaded, and every sync method queries and writes
	/// through it.
	/// </summary>
	private SQLiteAsyncConnection conn;

	private DispatcherTimer tempoParado;

	/// <summary>
	/// Copied from ConfigAcessoDados.nomeServidorCurrent in Iniciar, it scopes every local lookup,
	/// insert and delete.
	/// </summary>
	private string nomeServidor = "";

	/// <summary>
	/// Stops a second MemoCashForm from being opened while one is showing.
	/// </summary>
	private bool memoAberto = false;

	/// <summary>
	/// Page index shared by all three sync methods, which is one more reason only one of them may
	/// run at a time, and each resets it to 0 when it finishes.
	/// </summary>
	private int skip = 0;

	private int take = 200;

	/// <summary>
	/// Each sync sets this at its start and clears it at its end or early return; on failure the
	/// caller clears it.
	/// </summary>
	private bool ocupado = false;

	public MainWindow()
	{
		InitializeComponent();
		// This name must be set before Iniciar copies it into nomeServidor.
		ConfigAcessoDados.nomeServidorCurrent = "memoCash";
		Iniciar();
	}

	private async void Iniciar()
	{
		tempoParado = new DispatcherTimer();
		// The timer fires every 15 minutes for the whole life of the window.
		tempoParado.Interval = new TimeSpan(0, 15, 0);
		tempoParado.Tick += TempoParado_Tick;
		tempoParado.Start();
		try
		{
			string enderecoServidor = (string)Settings.Default["enderecoServidor"];
			// With no stored ConfigPrincLocal row, a new one is built in memory with tamPag 50 and
			// is not saved here, and in both branches the address from the settings replaces the
			// stored one.
			SQLiteConnection conLocal = UtilLocal.GetConn(null);
			ConfigPrincLocal configLocal = conLocal.Table<ConfigPrincLocal>().FirstOrDefault();
			if (configLocal == null)
			{
				ConfigAcessoDados.ConfigPrincLocalCurrent = new ConfigPrincLocal
				{
					enderecoServidor = enderecoServidor,
					tamPag = 50
				};
			}
			else
			{
				configLocal.enderecoServidor = enderecoServidor;
				ConfigAcessoDados.ConfigPrincLocalCurrent = configLocal;
			}
			nomeServidor = ConfigAcessoDados.nomeServidorCurrent;
			conn = await UtilLocal.GetConnAsync(null);
			// The async void call runs without being awaited, so Iniciar finishes while the first
			// full sync is still in progress.
			SincronizarTudo();
		}
		catch (Exception ex)
		{
			MessageBox.Show("DIFICULDADE AO ACESSAR DADOS LOCAIS\n\nERRO: " + ex.Message);
		}
	}

	private void TempoParado_Tick(object sender, EventArgs e)
	{
		// An acao of 1 matches no switch case, so this runs an incremental product sync from the
		// stored date, or does nothing if another sync holds ocupado.
		AvisarFalha(SincProd(1));
	}

	/// <summary>
	/// A sync started on its own (button or timer) that fails frees the window for the next one
	/// and shows why, as SincronizarTudo does.
	/// </summary>
	private async void AvisarFalha(Task sinc)
	{
		try
		{
			await sinc;
		}
		catch (Exception ex)
		{
			ocupado = false;
			skip = 0;
			// A validation failure shows its own message, and any other exception shows the
			// generic load-error constant.
			txtMsg.Text = (ex as MsgValidacaoException)?.msg ?? Constantes.MSG_ERRO_LOAD;
		}
	}

	private void button_Click(object sender, RoutedEventArgs e)
	{
		AbrirMemoCash();
	}

	private void AbrirMemoCash()
	{
		// The form opens only when no sync is running and none is already open, and ShowDialog
		// blocks here with the main window hidden until it closes.
		if (!ocupado && !memoAberto)
		{
			memoAberto = true;
			MemoCashForm w = new MemoCashForm();
			base.Visibility = Visibility.Hidden;
			w.ShowDialog();
			base.Visibility = Visibility.Visible;
			memoAberto = false;
		}
	}

	private async void button1_Click(object sender, RoutedEventArgs e)
	{
		// acao 3 deletes the local rows and the stored date, then reloads everything from the
		// minimum date.
		AvisarFalha(SincProd(3, avisar: true));
	}

	private void button3_Click(object sender, RoutedEventArgs e)
	{
		AvisarFalha(SincComposicao(3, avisar: true));
	}

	private void button2_Click(object sender, RoutedEventArgs e)
	{
		AvisarFalha(SincVend(3, avisar: true));
	}

	private void button4_Click(object sender, RoutedEventArgs e)
	{
		SincronizarTudo();
	}

	public async void SincronizarTudo()
	{
		// Returning while busy leaves ocupado to the sync that set it; this return comes before the
		// try, so the finally below does not run.
		if (ocupado)
		{
			return;
		}
		try
		{
			txtMsg.Text = "";
			// Each step clears ocupado before returning, so the next one can start, and an
			// exception skips the remaining steps.
			await SincVend(1);
			await SincComposicao(1);
			await SincProd(1);
			txtMsg.Text += "\nPRONTO!\n";
			// This runs inside the try, so the finally below runs only after the memo form is
			// closed.
			AbrirMemoCash();
		}
		catch (MsgValidacaoException exValidacao)
		{
			txtMsg.Text = exValidacao.msg;
		}
		catch (Exception)
		{
			txtMsg.Text = "Dificuldade ao obter Dados";
		}
		finally
		{
			ocupado = false;
			skip = 0;
		}
	}

	/// <summary>
	/// acao 0 skips the run if it already ran today, 2 refetches from the minimum date keeping
	/// local rows, 3 deletes this dictionary first, and any other value fetches changes since the
	/// stored date.
	/// </summary>
	public async Task SincVend(int acao, bool avisar = false)
	{
		if (ocupado)
		{
			return;
		}
		ocupado = true;
		txtMsg.Text = "";
		string nomeDic = "pessoaDic";
		string getApi = "GetPessoaSinc";
		DateTime dataSinc = UtilDatasCliServ.GetDataMinima();
		DicionarioDatasLocal dicData = await conn.Table<DicionarioDatasLocal>().Where(it => it.nomeServidor == nomeServidor && it.idDic == nomeDic).FirstOrDefaultAsync();
		if (dicData != null)
		{
			dataSinc = dicData.dataDicionario;
		}
		switch (acao)
		{
		case 0:
			if (dicData != null && dicData.dataDicionario.Date == DateTime.Now.Date)
			{
				ocupado = false;
				return;
			}
			break;
		case 2:
			skip = 0;
			dataSinc = UtilDatasCliServ.GetDataMinima();
			break;
		case 3:
			skip = 0;
			dataSinc = UtilDatasCliServ.GetDataMinima();
			await conn.ExecuteAsync("delete from dicionariosLocal where nomeservidor=? and idDic=?", nomeServidor, nomeDic);
			await conn.ExecuteAsync("delete from DicionarioDatasLocal where nomeservidor=? and idDic=?", nomeServidor, nomeDic);
			break;
		}
		txtMsg.Text += "Carregando Dados...\n";
		// The start time, not the end time, becomes the next sync date, so server changes made
		// while pages are being fetched fall after it and are fetched again next time.
		DateTime dataInicioSinc = DateTime.Now;
		bool temItens;
		do
		{
			List<ChaveValorDado> lServer = await DicService.GetSinc(getApi, dataSinc, skip, take);
			if (lServer.Any())
			{
				List<DicionariosLocal> listaIncluir = new List<DicionariosLocal>();
				foreach (ChaveValorDado item in lServer)
				{
					// Rows are matched by chaveStr; a match gets new description, value and
					// visibility, but its chaveInt and delVisivel are left as they were.
					DicionariosLocal dic = await conn.Table<DicionariosLocal>().Where(it => it.chaveStr == item.chave && it.nomeServidor == nomeServidor && it.idDic == nomeDic).FirstOrDefaultAsync();
					if (dic == null)
					{
						DicionariosLocal o = new DicionariosLocal
						{
							idDic = nomeDic,
							nomeServidor = nomeServidor,
							chaveStr = item.chave,
							chaveInt = item.idInfo,
							descricao = item.valor,
							valor = item.total,
							valorVisivel = item.totVisivel,
							delVisivel = false
						};
						listaIncluir.Add(o);
						continue;
					}
					dic.descricao = item.valor;
					dic.valor = item.total;
					dic.valorVisivel = item.totVisivel;
					await conn.UpdateAsync(dic);
				}
				if (listaIncluir.Any())
				{
					// New rows from a page are inserted in one batch after the page's updates.
					await conn.InsertAllAsync(listaIncluir);
				}
			}
			// skip counts pages, not rows: it is passed with take (200) and goes up by one per
			// page. The loop stops at the first empty page; when the service throws, the caller
			// (SincronizarTudo or AvisarFalha) clears skip and ocupado.
			skip++;
			temItens = lServer?.Any() ?? false;
		}
		while (temItens);
		skip = 0;
		// The first run for this dictionary inserts the date row, and later runs update it.
		if (dicData == null)
		{
			dicData = new DicionarioDatasLocal
			{
				idDic = nomeDic,
				nomeServidor = nomeServidor,
				dataDicionario = dataInicioSinc
			};
			await conn.InsertAsync(dicData);
		}
		else
		{
			dicData.dataDicionario = dataInicioSinc;
			await conn.UpdateAsync(dicData);
		}
		ocupado = false;
		if (avisar)
		{
			txtMsg.Text += " PRONTO!";
		}
	}

	public async Task SincProd(int acao, bool avisar = false)
	{
		if (ocupado)
		{
			return;
		}
		ocupado = true;
		txtMsg.Text = "";
		string nomeDic = "prodCompletoDic";
		DateTime dataSinc = UtilDatasCliServ.GetDataMinima();
		DicionarioDatasLocal dicData = await conn.Table<DicionarioDatasLocal>().Where(it => it.nomeServidor == nomeServidor && it.idDic == nomeDic).FirstOrDefaultAsync();
		if (dicData != null)
		{
			dataSinc = dicData.dataDicionario;
			// The window reaches five days back before the last run, so rows are fetched again; a
			// last sync on the 10th fetches changes from the 5th onward. Case 0 still compares the
			// unshifted stored date.
			dataSinc = dataSinc.AddDays(-5.0);
		}
		switch (acao)
		{
		case 0:
			if (dicData != null && dicData.dataDicionario.Date == DateTime.Now.Date)
			{
				ocupado = false;
				return;
			}
			break;
		case 2:
			skip = 0;
			dataSinc = UtilDatasCliServ.GetDataMinima();
			break;
		case 3:
			skip = 0;
			dataSinc = UtilDatasCliServ.GetDataMinima();
			await conn.ExecuteAsync("delete from ProdutosLocal where nomeservidor=?", nomeServidor);
			await conn.ExecuteAsync("delete from DicionarioDatasLocal where nomeservidor=? and idDic=?", nomeServidor, nomeDic);
			break;
		}
		txtMsg.Text += "Sincronizando Produtos...\n";
		DateTime dataInicioSinc = DateTime.Now;
		bool temItens;
		do
		{
			List<ProdutosLocal> lServer = await DicService.GetProdCompletoSinc(dataSinc, skip, take);
			if (lServer.Any())
			{
				List<ProdutosLocal> listaLocal = null;
				List<ProdutosLocal> listaIncluir = new List<ProdutosLocal>();
				// For ids 7 and 9 this builds "7,9,", and the trailing comma is cut off below to
				// give "7,9" for the IN clause.
				string ids = "";
				List<int> listaIds = new List<int>();
				foreach (ProdutosLocal item in lServer)
				{
					listaIds.Add(item.idProdutos);
					ids = ids + item.idProdutos + ",";
				}
				if (!string.IsNullOrEmpty(ids))
				{
					ids = ids.Substring(0, ids.Length - 1);
					// The existing local rows are read before they are deleted so that their
					// acessos counts can be carried onto the incoming copies.
					listaLocal = await conn.Table<ProdutosLocal>().Where(it => it.nomeServidor == nomeServidor && listaIds.Contains(it.idProdutos)).ToListAsync();
					// Products are replaced rather than updated: matching rows are deleted and
					// every row in the page is inserted again.
					await conn.ExecuteAsync("delete from ProdutosLocal where nomeservidor=? and IdProdutos in (" + ids + ")", nomeServidor);
				}
				foreach (ProdutosLocal item in lServer)
				{
					// listaLocal is non-null here because lServer was non-empty, so ids was built
					// and the query ran. A product new to this device keeps the acessos value it
					// arrived with.
					ProdutosLocal p = listaLocal.FirstOrDefault(it => it.idProdutos == item.idProdutos);
					if (p != null)
					{
						item.acessos = p.acessos;
					}
					// Incoming products are tagged with this server name so the nomeservidor
					// filters above find them.
					item.nomeServidor = nomeServidor;
					listaIncluir.Add(item);
				}
				if (listaIncluir.Any())
				{
					await conn.InsertAllAsync(listaIncluir);
				}
			}
			skip++;
			temItens = lServer?.Any() ?? false;
		}
		while (temItens);
		skip = 0;
		if (dicData == null)
		{
			dicData = new DicionarioDatasLocal
			{
				idDic = nomeDic,
				nomeServidor = nomeServidor,
				dataDicionario = dataInicioSinc
			};
			await conn.InsertAsync(dicData);
		}
		else
		{
			dicData.dataDicionario = dataInicioSinc;
			await conn.UpdateAsync(dicData);
		}
		ocupado = false;
		if (avisar)
		{
			txtMsg.Text += " PRONTO!";
		}
	}

	public async Task SincComposicao(int acao, bool avisar = false)
	{
		if (ocupado)
		{
			return;
		}
		ocupado = true;
		txtMsg.Text = "";
		string nomeDic = "compPesqDic";
		string getApi = "GetComposicoes";
		DateTime dataSinc = UtilDatasCliServ.GetDataMinima();
		DicionarioDatasLocal dicData = await conn.Table<DicionarioDatasLocal>().Where(it => it.nomeServidor == nomeServidor && it.idDic == nomeDic).FirstOrDefaultAsync();
		if (dicData != null)
		{
			dataSinc = dicData.dataDicionario;
		}
		switch (acao)
		{
		case 0:
			if (dicData != null && dicData.dataDicionario.Date == DateTime.Now.Date)
			{
				ocupado = false;
				return;
			}
			break;
		case 2:
			skip = 0;
			dataSinc = UtilDatasCliServ.GetDataMinima();
			break;
		case 3:
			skip = 0;
			dataSinc = UtilDatasCliServ.GetDataMinima();
			// Composition rows share the DicionariosLocal table with people and are separated by
			// idDic.
			await conn.ExecuteAsync("delete from dicionariosLocal where nomeservidor=? and idDic=?", nomeServidor, nomeDic);
			await conn.ExecuteAsync("delete from DicionarioDatasLocal where nomeservidor=? and idDic=?", nomeServidor, nomeDic);
			break;
		}
		txtMsg.Text += "Carregando Dados...\n";
		DateTime dataInicioSinc = DateTime.Now;
		bool temItens;
		do
		{
			// No date is passed to this call, so every run pages through the whole set, and the
			// stored date only matters for the acao 0 same-day check.
			List<ChaveValorDado> lServer = await DicService.Get(getApi, "", skip, take);
			if (lServer.Any())
			{
				List<DicionariosLocal> listaIncluir = new List<DicionariosLocal>();
				foreach (ChaveValorDado item in lServer)
				{
					DicionariosLocal dic = await conn.Table<DicionariosLocal>().Where(it => it.chaveStr == item.chave && it.nomeServidor == nomeServidor && it.idDic == nomeDic).FirstOrDefaultAsync();
					if (dic == null)
					{
						DicionariosLocal o = new DicionariosLocal
						{
							idDic = nomeDic,
							nomeServidor = nomeServidor,
							chaveStr = item.chave,
							chaveInt = item.idInfo,
							descricao = item.valor,
							valor = item.total,
							valorVisivel = item.totVisivel,
							delVisivel = false
						};
						listaIncluir.Add(o);
						continue;
					}
					dic.descricao = item.valor;
					dic.valor = item.total;
					dic.valorVisivel = item.totVisivel;
					await conn.UpdateAsync(dic);
				}
				if (listaIncluir.Any())
				{
					await conn.InsertAllAsync(listaIncluir);
				}
			}
			skip++;
			temItens = lServer?.Any() ?? false;
		}
		while (temItens);
		skip = 0;
		if (dicData == null)
		{
			dicData = new DicionarioDatasLocal
			{
				idDic = nomeDic,
				nomeServidor = nomeServidor,
				dataDicionario = dataInicioSinc
			};
			await conn.InsertAsync(dicData);
		}
		else
		{
			dicData.dataDicionario = dataInicioSinc;
			await conn.UpdateAsync(dicData);
		}
		ocupado = false;
		if (avisar)
		{
			txtMsg.Text += " PRONTO!";
		}
	}

	private void button5_Click(object sender, RoutedEventArgs e)
	{
		// The configuration dialog is shown modally, and nothing on this window is reloaded after
		// it closes.
		ConfigWindow w = new ConfigWindow();
		w.ShowDialog();
	}
}
}
