// Stand-in for the Xamarin.Forms platform: on a device, Forms.Init sets Device.PlatformServices
// and the app registers its ISQLite. Here one call does both, for the example and the tests.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using FentaNia.Interfaces;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Platform.Win32;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace XamarinPlataforma
{
    public static class PlataformaLocal
    {
        /// <summary>
        /// Sets up the platform and registers an ISQLite whose Dados.db3 lies in pasta.
        /// </summary>
        public static void Iniciar(string pasta)
        {
            Device.PlatformServices = new ServicosPlataforma();
            DependencyService.RegisterSingleton<ISQLite>(new SQLiteLocal(pasta));
        }
    }

    public class SQLiteLocal : ISQLite
    {
        private readonly string caminho;

        public SQLiteLocal(string pasta)
        {
            caminho = Path.Combine(pasta, "Dados.db3");
        }

        public SQLiteConnection GetConn()
        {
            return new SQLiteConnection(new SQLitePlatformWin32(), caminho);
        }

        public SQLiteAsyncConnection GetConnAsync()
        {
            var stringConn = new SQLiteConnectionString(caminho, true);
            return new SQLiteAsyncConnection(() => new SQLiteConnectionWithLock(new SQLitePlatformWin32(), stringConn));
        }
    }

    /// <summary>
    /// Only what DependencyService asks for: the assemblies to scan. There is no UI here.
    /// </summary>
    internal class ServicosPlataforma : IPlatformServices
    {
        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public bool IsInvokeRequired => throw new NotSupportedException();
        public OSAppTheme RequestedTheme => throw new NotSupportedException();
        public string RuntimePlatform => throw new NotSupportedException();
        public void BeginInvokeOnMainThread(Action action) => throw new NotSupportedException();
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    }
}
