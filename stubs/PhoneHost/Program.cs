// The start, standing in for the phone: it does the phone's part and no more. It runs the app from its install
// folder, creates it, raises Launching, opens the first page and shows what the page's DataContext holds, as its
// bindings read it; when the process is ended (Ctrl+C or a termination signal) it raises Closing.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public static class Program
    {
        public static void Main()
        {
            Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(Converter.App).Assembly.Location));
            Converter.App app = new Converter.App();
            PhoneApplicationService servizio = app.ApplicationLifetimeObjects.OfType<PhoneApplicationService>().Single();
            servizio.RaiseLaunching();

            app.RootFrame.Navigated += (sender, e) => Mostra((FrameworkElement)e.Content);
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));

            ManualResetEventSlim fine = new ManualResetEventSlim();
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; fine.Set(); }))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; fine.Set(); }))
                fine.Wait();
            servizio.RaiseClosing();
            Console.WriteLine("Closed");
        }

        /// <summary>
        /// The screen: each value of the page's DataContext, and again each time it tells of a change.
        /// </summary>
        private static void Mostra(FrameworkElement page)
        {
            Console.WriteLine("Page " + page.GetType().FullName + " opened");
            object model = page.DataContext;
            if (model == null)
                return;

            foreach (string nome in model.GetType().GetProperties().Select(p => p.Name))
                Scrivi(model, nome);
            if (model is INotifyPropertyChanged)
                ((INotifyPropertyChanged)model).PropertyChanged += (sender, e) => Scrivi(model, e.PropertyName);
        }

        private static void Scrivi(object model, string nome)
        {
            object valore = model.GetType().GetProperty(nome).GetValue(model);
            if (valore is ICommand || (valore is IEnumerable && !(valore is string)))
                return;
            if (valore != null && !(valore is IConvertible))
                valore = string.Join(", ", valore.GetType().GetProperties().Select(p => p.Name + " " + p.GetValue(valore)));
            Console.WriteLine("  " + nome + ": " + valore);
        }
    }
}
