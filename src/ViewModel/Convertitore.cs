/*
 * View model for the converter page. It exposes the currency list from Res/Valute.xml, the source
 * and target currencies, the typed amount and its converted value, and commands for the keypad,
 * for swapping the pair and for refreshing all rates. From, To and Input pass straight through to
 * Parametri, so each read goes to storage. SelCambio finds or creates the Cambio for the current
 * pair in a list loaded from Parametri.Cambi, and the Cambio's change events add it to that list,
 * save the list and refresh Output. A full refresh requests the currencies one at a time, and each
 * completion starts the next request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using Converter.Model;
using Converter.Static;
using System.Xml.Linq;
using System.Globalization;
using System.Net;
using PriroFen.Mobile.Utility;

namespace Converter.ViewModel
{
    public class Convertitore : ModelBase
    {
        private IEnumerable<Valuta> _Dati;
        private Cambio _SelCambio;

        private bool _RefreshInCorso = false;

        #region Proprieta
        public IEnumerable<Valuta> Valute
        {
            get
            {
                if (_Dati == null)
                {
                    #region Elenco valute
                    // The XML is loaded only on the first access. Each Valuta element gives the
                    // symbol from its Simbolo attribute and the description from its text.
                    XDocument xml = XDocument.Load("Res/Valute.xml");

                    // The deferred query is cached, not its results, so each enumeration of Valute
                    // builds new Valuta objects from the loaded document.
                    _Dati = xml
                      .Root.Elements("Valuta")
                      .Select(info => new Valuta
                      {
                          Simbolo = info.Attribute("Simbolo").Value,
                          Descrizione = info.Value
                      });
                    #endregion
                }
                return _Dati;
            }
        }

        /// <summary>
        /// Read once when the view model is built; after changes, the whole list is written back by
        /// assigning Parametri.Cambi.
        /// </summary>
        private List<Cambio> elencoCambi = Parametri.Cambi;

        /// <summary>
        /// The keypad text as typed, so a trailing separator survives while Input holds the parsed
        /// number; it starts at 0 whatever Input was saved.
        /// </summary>
        private string ValoreDigitato = "0";

        public Valuta From
        {
            get { return Parametri.ValutaFrom; }
            // A new source currency changes the pair, so SelCambio is announced too and bindings
            // pick up the matching rate.
            set
            {
                if (value != From)
                {
                    Parametri.ValutaFrom = value;
                    OnPropertyChanged("From");
                    OnPropertyChanged("SelCambio");
                }
            }
        }

        public Valuta To
        {
            get { return Parametri.ValutaTo; }
            set
            {
                if (value != To)
                {
                    Parametri.ValutaTo = value;
                    OnPropertyChanged("To");
                    OnPropertyChanged("SelCambio");
                }
            }
        }

        public string SwitchUrl
        {
            get
            {
                // The .light image is returned when the phone's PhoneDarkThemeVisibility resource
                // is Visible, and the plain one otherwise.
                if ((System.Windows.Visibility)Application.Current.Resources["PhoneDarkThemeVisibility"] == System.Windows.Visibility.Visible)
                    return @"/Converter;component/Images/switchinuc.light.png";
                else
                    return @"/Converter;component/Images/switchinuc.png";
            }
        }

        public double Input
        {
            get { return Parametri.ConvertitoreInput; }
            set
            {
                if (value != Input)
                {
                    Parametri.ConvertitoreInput = value;
                    OnPropertyChanged("Output");
                    OnPropertyChanged("Input");
                }
            }
        }

        public double Output
        {
            // Converted amount, for example Input 10 at Valore 1.3 gives 13; reading SelCambio
            // here can start a rate refresh.
            get { return (Input * SelCambio.Valore); }
        }


        public Cambio SelCambio
        {
            get
            {
                // Drops the cached rate once the pair changes: for example, after From goes from
                // EUR to GBP, EURUSD=X no longer matches GBPUSD=X.
                if (_SelCambio != null)
                    if (_SelCambio.Simbolo != From.Simbolo + To.Simbolo + "=X")
                        _SelCambio = null;

                if (_SelCambio == null)
                {
                    //Cerca il cambio fra i salvati
                    _SelCambio = elencoCambi.Where(x => x.Simbolo == From.Simbolo + To.Simbolo + "=X").FirstOrDefault();

                    // A newly created Cambio is not yet in elencoCambi; _SelCambio_PropertyChanged
                    // adds it when its Valore changes.
                    if (_SelCambio == null)
                    {
                        //Se non esiste, ne crea uno nuovo e chiede al server il cambio aggiornato
                        _SelCambio = new Cambio(From.Simbolo + To.Simbolo + "=X");
                    }

                    // Removing before adding keeps a stored Cambio that is selected again from
                    // having the handler attached twice.
                    _SelCambio.PropertyChanged-=new PropertyChangedEventHandler(_SelCambio_PropertyChanged);
                    _SelCambio.PropertyChanged+=new PropertyChangedEventHandler(_SelCambio_PropertyChanged);
                }

                //Se non è stato aggiornato da un tempo superiore a quello definito, chiede al server il cambio aggiornato
                if ((DateTime.Now - _SelCambio.Aggiornamento > Parametri.RefreshCambio) && (_SelCambio.Aggiornamento != DateTime.MinValue))
                    _SelCambio.Refresh();

                return _SelCambio;
            }
        }

        /// <summary>
        /// On a Valore change, the rate is added to the list only if no entry has its symbol, the
        /// bound values are refreshed, and the whole list is saved, trimmed to 100 by Parametri.
        /// </summary>
        void _SelCambio_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Valore")
            {
                Cambio c = (Cambio)sender;
                //Salva il cambio
                if (elencoCambi.Where(x => x.Simbolo == c.Simbolo).Count() == 0)
                    elencoCambi.Add(c);

                OnPropertyChanged("Output");
                OnPropertyChanged("SelCambio");

                Parametri.Cambi = elencoCambi;
            }
        }

        /// <summary>
        /// True while a full refresh chain runs; intRefreshAllCommand checks it to avoid starting a
        /// second chain.
        /// </summary>
        public bool RefreshInCorso
        {
            get { return _RefreshInCorso; }
            set
            {
                if (value != RefreshInCorso)
                {
                    _RefreshInCorso = value;
                    OnPropertyChanged("RefreshInCorso");
                }
            }
        }

        #endregion

        #region Comandi
        /// <summary>
        /// The key "c" clears, "-" deletes, and any other key is appended. Deleting after a
        /// separator drops two characters, for example "12." becomes "1" and "5." becomes "0".
        /// Deleting the only digit leaves an empty string, which parses as 0.
        /// </summary>
        private void intDigitCommand(object s)
        {
            #region Cancellazione Cifre
            switch (s.ToString())
            {
                case "c": ValoreDigitato = "0"; break;
                case "-":
                    {
                        if (ValoreDigitato != "0")
                        {
                            if (ValoreDigitato.EndsWith(".") || ValoreDigitato.EndsWith(","))
                            {
                                if (ValoreDigitato.Length > 2)
                                    ValoreDigitato = ValoreDigitato.Substring(0, ValoreDigitato.Length - 2);
                                else
                                    ValoreDigitato = "0";
                            }
                            else
                                ValoreDigitato = ValoreDigitato.Substring(0, ValoreDigitato.Length - 1);
                        }
                        break;
                    }
                default:
                    // Input is capped at 14 characters, and a second "." is ignored.
                    if (ValoreDigitato.Length < 14)
                        if (!(s.ToString() == "." && ValoreDigitato.Contains(".")))
                            ValoreDigitato += s.ToString();
                    break;
            }
            #endregion

            Double Val;
            // Parsed with the invariant culture, so "." is the decimal point whatever the phone's
            // locale: "12.5" gives 12.5 and "12." gives 12.
            Double.TryParse(ValoreDigitato, NumberStyles.Number, CultureInfo.InvariantCulture, out Val);
            Input = Val;
        }

        private bool CanDigitCommandExecute(object s)
        {
            if (s == null) return false;
            // A null parameter, or a lock set from the server reply, disables the keypad.
            return !Parametri.ApplicationLocked;
        }

        RepCmd<object> _DigitCommand;
        public ICommand DigitCommand
        {
            get
            {
                if (_DigitCommand == null)
                    _DigitCommand = new RepCmd<object>(P => intDigitCommand(P), e => CanDigitCommandExecute(e));

                return _DigitCommand;
            }
        }

        private void intRefreshAllCommand(object s)
        {
            if (!RefreshInCorso)
            {
                RefreshInCorso = true;
                CaricaSegmento(0);
            }
        }

        /// <summary>
        /// Requests the rates of currency i against every currency, itself included. With EUR and
        /// USD and i = 0, the query is EUREUR=X+EURUSD=X. The index travels as the request's user
        /// state, and the completion calls this method with i + 1. When i reaches the count, the
        /// flag is cleared and the list is saved.
        /// </summary>
        private void CaricaSegmento(int i)
        {
            if (i == Valute.Count())
            {
                RefreshInCorso = false;
                Parametri.Cambi = elencoCambi;
                return;
            }

            Valuta V = Valute.ElementAt(i);

            string urlQuotes = "";

            foreach (Valuta Vv in Valute)
            {
                urlQuotes += V.Simbolo + Vv.Simbolo + "=X+";
            }            

            // Drops the trailing plus; an empty currency list ends at the count check above, so
            // the string is never empty here.
            urlQuotes = urlQuotes.Substring(0, urlQuotes.Length - 1);

            CubeWebClient wClient = new CubeWebClient();
            wClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(wClient_DownloadStringCompleted);
            wClient.DownloadStringAsync(
                        "http://download.finance.yahoo.com/d/quotes.csv?s=" + urlQuotes + "&f=sl1&e=.csv", i);
        }

        void wClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                // Each CSV row holds the symbol in cell 0 and the rate in cell 1. A known symbol
                // is updated in place, an unknown one is added, and a row whose rate does not
                // parse is skipped.
                if (e.Result != "")
                {
                    CSVParser dati = new CSVParser(e.Result);

                    foreach (Riga r in dati.Righe)
                    {
                        Cambio C = elencoCambi.Where(x => x.Simbolo == r.Celle[0]).FirstOrDefault();
                        if (C == null)
                        {
                            C = new Cambio(r.Celle[0]);
                            Double ValCambio;
                            if (!Double.TryParse(r.Celle[1], NumberStyles.Number, CultureInfo.InvariantCulture, out ValCambio))
                                continue;
                            C.Valore = ValCambio;
                            C.Aggiornamento = DateTime.Now;

                            elencoCambi.Add(C);
                        }
                        else
                        {
                            Double ValCambio;
                            if (!Double.TryParse(r.Celle[1], NumberStyles.Number, CultureInfo.InvariantCulture, out ValCambio))
                                continue;
                            C.Valore = ValCambio;
                            C.Aggiornamento = DateTime.Now;
                        }

                    }
                }
            }
            catch { }
            finally
            {
                // Runs even when the download or parsing fails, so the chain always moves on and
                // RefreshInCorso is reset at the end.
                CaricaSegmento((int)e.UserState + 1);
            }
        }

        private bool CanRefreshAllCommandExecute(object s)
        {
            // Enabled only when the parameter is the bool false.
            if (!(s is bool)) return false;
            return ((bool)s == false);
        }

        RepCmd<object> _RefreshAllCommand;
        public ICommand RefreshAllCommand
        {
            get
            {
                if (_RefreshAllCommand == null)
                    _RefreshAllCommand = new RepCmd<object>(P => intRefreshAllCommand(P), e => CanRefreshAllCommandExecute(e));

                return _RefreshAllCommand;
            }
        }

        /// <summary>
        /// The locals hold both currencies before either setter stores a new value; each setter
        /// saves its currency and raises its own notifications.
        /// </summary>
        private void intInvertiCommand(object s)
        {
            Valuta From = this.From;
            Valuta To = this.To;

            this.To = From;
            this.From = To;

            OnPropertyChanged("To");
            OnPropertyChanged("From");
            OnPropertyChanged("SelCambio");
            OnPropertyChanged("Output");
        }

        private bool CanInvertiCommandExecute(object s)
        {
            // Swapping is always allowed, even while the app is locked.
            return true;
        }

        RepCmd<object> _InvertiCommand;
        public ICommand InvertiCommand
        {
            get
            {
                if (_InvertiCommand == null)
                    _InvertiCommand = new RepCmd<object>(P => intInvertiCommand(P), e => CanInvertiCommandExecute(e));

                return _InvertiCommand;
            }
        }
        #endregion
    }
}
