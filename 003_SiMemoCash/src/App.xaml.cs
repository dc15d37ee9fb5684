using System.Windows;

namespace SiMemoCash
{
    /// <summary>
    /// Interação lógica para App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
