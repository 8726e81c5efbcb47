using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading;
using Converter.Model;
using Converter.Static;
using Converter.ViewModel;
using Microsoft.Phone.Shell;
using WebServices;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// The phone's part in the tests: the web services' replacement, the app started as the phone starts it, its console.
    /// </summary>
    internal static class Telefono
    {
        internal static readonly Version VersioneApp = typeof(App).Assembly.GetName().Version;
        internal static readonly Servizi Servizi = new Servizi(0, VersioneApp);
        private static StringWriter uscita = new StringWriter();

        static Telefono()
        {
            // Read once a process, at the first request: every test comes here first.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Servizi.Porta);
        }

        /// <summary>
        /// What the app and the web services printed since the last Avvia.
        /// </summary>
        internal static string Uscita
        {
            get
            {
                lock (Console.Out)
                    return uscita.ToString();
            }
        }

        /// <summary>
        /// A new App with an empty store, run from its folder, its message boxes answered with the lines given.
        /// </summary>
        internal static App Avvia(string risposte = "")
        {
            Servizi.UltimaVersione = VersioneApp;
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                store.Remove();
            Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(App).Assembly.Location));
            Console.SetIn(new StringReader(risposte));
            uscita = new StringWriter();
            Console.SetOut(uscita);
            return new App();
        }

        /// <summary>
        /// Raises Launching and waits for the replies of the update and user checks: the user check's refusal ends
        /// with the marketplace.
        /// </summary>
        internal static void Lancia(App app)
        {
            app.ApplicationLifetimeObjects.OfType<PhoneApplicationService>().Single().RaiseLaunching();
            Attendi(() =>
            {
                string testo = Uscita;
                int rifiuto = testo.IndexOf("MessageBox: This device");
                return testo.Contains("update.aspx") && rifiuto >= 0 && testo.IndexOf("Marketplace", rifiuto) > 0;
            });
        }

        /// <summary>
        /// The converter that the first page binds, in a new App whose store holds the rates given.
        /// </summary>
        internal static Convertitore ApriConvertitore(params Cambio[] cambi)
        {
            App app = Avvia();
            Parametri.Cambi = cambi.ToList();
            return (Convertitore)ApriMainPage(app).DataContext;
        }

        internal static MainPage ApriMainPage(App app)
        {
            app.RootFrame.Navigate(new Uri(Parametri.UrlMain, UriKind.Relative));
            return (MainPage)app.RootFrame.Content;
        }

        internal static void Attendi(Func<bool> condizione)
        {
            Assert.True(SpinWait.SpinUntil(condizione, TimeSpan.FromSeconds(30)));
        }
    }
}
