/*
 * Lets the user view and change six stored settings. The constructor loads the server address, the
 * database folder, the pdv value and three flags into the text boxes and checkboxes. The button
 * handler writes them back, saves them and closes the window, so closing the window any other way
 * discards the edits.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiMemoCash
{
    /// <summary>
    /// Lógica interna para ConfigWindow.xaml
    /// </summary>
    public partial class ConfigWindow : Window
    {
        public ConfigWindow()
        {
            InitializeComponent();

            txtEndServ.Text = (string)Properties.Settings.Default["enderecoServidor"];
            txtBancoDados.Text = (string)Properties.Settings.Default["bancoDados"];
            txtPDV.Text = (string)Properties.Settings.Default["pdv"];
            // The casts assume that each of these three settings holds a bool.
            chkAtendenteObrigatorio.IsChecked = (bool)Properties.Settings.Default["atendenteObrigatorio"];
            chkNaoImprimirListagem.IsChecked = (bool)Properties.Settings.Default["naoPermitirImprimirListagem"];
            chkNaoJuntar.IsChecked = (bool)Properties.Settings.Default["naoPermitirJuntar"];


        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default["enderecoServidor"] = txtEndServ.Text;
            Properties.Settings.Default["bancoDados"] = txtBancoDados.Text;
            Properties.Settings.Default["pdv"] = txtPDV.Text;
            // IsChecked is a nullable bool, and the cast assumes it holds true or false.
            Properties.Settings.Default["atendenteObrigatorio"] = (bool)chkAtendenteObrigatorio.IsChecked;
            Properties.Settings.Default["naoPermitirImprimirListagem"] = (bool)chkNaoImprimirListagem.IsChecked;
            Properties.Settings.Default["naoPermitirJuntar"] = (bool)chkNaoJuntar.IsChecked;

            // Without Save, the new values would last only for this run.
            Properties.Settings.Default.Save();

            this.Close();
        }
    }
}
