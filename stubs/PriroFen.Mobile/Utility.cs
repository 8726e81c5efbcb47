// Replacement of the maker's utility library (PriroFen.Mobile.Utility), which can't be had: only the members
// that the app calls, each doing the real work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Input;

namespace PriroFen.Mobile.Utility
{
    /// <summary>
    /// A WebClient that takes its address as a string.
    /// </summary>
    public class CubeWebClient : WebClient
    {
        public void DownloadStringAsync(string address)
        {
            DownloadStringAsync(new Uri(address));
        }

        public void DownloadStringAsync(string address, object userToken)
        {
            DownloadStringAsync(new Uri(address), userToken);
        }
    }

    /// <summary>
    /// A command built from an execute and a can-execute function.
    /// </summary>
    public class RepCmd<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public RepCmd(Action<T> execute, Func<T, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            execute((T)parameter);
        }
    }

    /// <summary>
    /// A CSV text: one row a line, cells split on commas, quotes removed, empty lines skipped.
    /// </summary>
    public class CSVParser
    {
        public CSVParser(string testo)
        {
            Righe = testo.Split('\n')
                .Where(riga => riga.Trim() != "")
                .Select(riga => new Riga { Celle = riga.TrimEnd('\r').Replace("\"", "").Split(',') })
                .ToList();
        }

        public List<Riga> Righe { get; private set; }
    }

    public class Riga
    {
        public string[] Celle { get; set; }
    }

    /// <summary>
    /// The device's identity, read from this machine.
    /// </summary>
    public static class Identity
    {
        public static string Manufacturer
        {
            get { return Leggi("/sys/class/dmi/id/sys_vendor", System.Runtime.InteropServices.RuntimeInformation.OSDescription); }
        }

        public static string DeviceName
        {
            get { return Environment.MachineName; }
        }

        public static string DeviceUniqueIDString
        {
            get { return Leggi("/etc/machine-id", Environment.MachineName); }
        }

        public static string WindowsLiveAnonymousID
        {
            get { return Environment.UserName; }
        }

        private static string Leggi(string file, string altrimenti)
        {
            return File.Exists(file) ? File.ReadAllText(file).Trim() : altrimenti;
        }
    }

    public static class ApplicationInfo
    {
        public static string Language
        {
            get { return CultureInfo.CurrentUICulture.Name; }
        }
    }
}
