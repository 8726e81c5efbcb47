/*
 * Static settings store. Each property reads or writes one file in the Parametri folder of the
 * app's isolated storage, using DataContractSerializer. Getters call LoadData on every access, so
 * each read goes to storage and yields a new object, while setters call Save, which overwrites the
 * file. A missing, empty or unreadable file gives back the default that the getter passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using System.IO;
using Converter.Model;
using System.Windows;

namespace Converter.Static
{
    public class Parametri
    {
        const string DirName = "Parametri";

        public static string UrlMain { get { return ("/MainPage.xaml"); } }
        public static string UrlSetting { get { return ("/View/Settaggi.xaml"); } }

        /// <summary>
        /// Ritorna il Frame base dell'applicazione
        /// </summary>
        public static Microsoft.Phone.Controls.PhoneApplicationFrame RootVisual
        {
            // Returns null when no Application exists or its root visual is not yet a
            // PhoneApplicationFrame, as before CompleteInitializePhoneApplication assigns it.
            get
            {
                if (Application.Current != null)
                    return Application.Current.RootVisual as Microsoft.Phone.Controls.PhoneApplicationFrame;
                else
                    return null;
            }
        }

        /// <summary>
        /// Lista dei cambi
        /// </summary>
        /// <value>The cambi.</value>
        public static List<Cambio> Cambi
        {
            get
            {
                List<Cambio> defaultValue = new List<Cambio>();
                return LoadData<List<Cambio>>("Cambi.dat", defaultValue);
            }
            set
            {
                // Only the 100 most recently updated rates are kept, newest first: if 130 are set,
                // a later read returns 100.
                Save<List<Cambio>>("Cambi.dat",
                    value.OrderByDescending(x=>x.Aggiornamento).Take(100).ToList());
            }
        }

        /// <summary>
        /// Valuta sorgente
        /// </summary>
        /// <value>The valuta from.</value>
        public static Valuta ValutaFrom
        {
            get
            {
                // EUR to USD is the pair shown until the user picks and saves another pair.
                var defaultValue = new Valuta { Simbolo = "EUR", Descrizione = "Euro (EUR)" };
                return LoadData<Valuta>("ValutaFrom.dat", defaultValue);
            }
            set
            {
                Save<Valuta>("ValutaFrom.dat", value);
            }
        }

        /// <summary>
        /// Valuta Destinazione
        /// </summary>
        /// <value>The valuta to.</value>
        public static Valuta ValutaTo
        {
            get
            {
                var defaultValue = new Valuta { Simbolo = "USD", Descrizione="U.S. Dollar (USD)" };
                return LoadData<Valuta>("ValutaTo.dat", defaultValue);
            }
            set
            {
                Save<Valuta>("ValutaTo.dat", value);
            }
        }

        /// <summary>
        /// Input della parte sinistra del convertitore
        /// </summary>
        /// <value>The convertitore input.</value>
        public static Double ConvertitoreInput
        {
            get
            {
                Double defaultValue = 0;
                return LoadData<Double>("ConvertitoreInput.dat", defaultValue);
            }
            set
            {
                Save<double>("ConvertitoreInput.dat", value);
            }
        }

        /// <summary>
        /// Indica se l'applicazione è stata bannata
        /// </summary>
        /// <value><c>true</c> if [application locked]; otherwise, <c>false</c>.</value>
        public static bool ApplicationLocked
        {
            get
            {
                bool defaultValue = false;
                // Set by MyAppInfo from the server reply and stored on disk, so a lock survives a
                // restart.
                return LoadData<bool>("ApplicationLocked.dat", defaultValue);
            }
            set
            {
                Save<bool>("ApplicationLocked.dat", value);
            }
        }

        /// <summary>
        /// Intervallo di tempo fra un refresh automatico del cambio e l'altro
        /// </summary>
        public static TimeSpan RefreshCambio
        {
            get
            {
                // Two hours by default; Convertitore.SelCambio refreshes a rate older than this.
                return
                    LoadData<TimeSpan>("RefreshCambio.dat", new TimeSpan(2, 0, 0));
            }
            set
            {
                Save<TimeSpan>("RefreshCambio.dat", value);
            }
        }

        #region LoadData
        /// <summary>
        /// Carica il valore di un oggetto al FileName specificato.
        /// </summary>
        /// <typeparam name="T">Classe del valore</typeparam>
        /// <param name="FileName">Nome file + estensione</param>
        /// <param name="def">Valore di default nel caso il file non abbia nessun dato</param>
        static T LoadData<T>(String FileName, T def)
        {
            // Starts from the default, so any exception below leaves def as the result.
            T val = def;

            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // OpenOrCreate creates an empty file if none exists, and the length check
                    // treats that file as holding no data; a missing Parametri folder makes this
                    // throw, and the catch falls back to the default.
                    using (IsolatedStorageFileStream fileStream = new IsolatedStorageFileStream(Path.Combine(DirName, FileName), System.IO.FileMode.OpenOrCreate, isoStore))
                    {
                        if (fileStream.Length > 0)
                        {
                            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                            // A file that cannot be read as T throws, and the default is kept.
                            val = (T)serializer.ReadObject(fileStream);
                        }
                    }
                }
            }
            catch { }

            // Guards against a stored null for reference types; for value types such as bool or
            // double, val is never null.
            if (val == null) return def;
            return val;
        }
        #endregion
        #region Save
        /// <summary>
        /// The folder is created here, because LoadData never creates it; FileMode.Create truncates
        /// an existing file so no old bytes remain after a shorter write. Errors are not caught, so
        /// they reach the setter's caller.
        /// </summary>
        public static void Save<T>(string name, T objectToSave)
        {
            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isoStore.DirectoryExists(DirName))
                    isoStore.CreateDirectory(DirName);

                using (IsolatedStorageFileStream fileStream = new IsolatedStorageFileStream(Path.Combine(DirName, name), FileMode.Create, isoStore))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                    serializer.WriteObject(fileStream, objectToSave);
                }
            }
        }
        #endregion
    }
}
