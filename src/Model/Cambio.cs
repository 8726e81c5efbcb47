/*
 * Holds one exchange rate for a currency-pair symbol and keeps it current for data-bound views.
 * Refresh either sets the rate to 1.0 at once when both halves of the symbol match, or starts an
 * asynchronous CSV download whose completion handler parses the first field as the rate. Setting
 * Valore or Aggiornamento raises PropertyChanged only when the value actually changes.
 */
using System;
using System.Net;
using System.Globalization;
using System.ComponentModel;
using PriroFen.Mobile.Utility;

namespace Converter.Model {
    public class Cambio : INotifyPropertyChanged {
        private double _Valore;
        /// <summary>
        /// DateTime.MinValue marks a rate that has never been updated.
        /// </summary>
        private DateTime _Aggiornamento = DateTime.MinValue;
        
        public Cambio() { }
        public Cambio(string simbolo) {
            Simbolo = simbolo;
            // The symbol is assigned before Refresh because both Uguale and the download request
            // read it.
            Refresh();
        }

        public void Refresh() {
            // Uguale reads Simbolo.Length, so Simbolo must be set before Refresh is called; the
            // parameterless constructor leaves it null.
            if (Uguale) {
                Aggiornamento = DateTime.Now;
                Valore = 1.0;
                return;
            }

            // Each call makes a new client and handler, and the rate arrives later in the
            // completion handler, not by the time Refresh returns.
            CubeWebClient webClient= new CubeWebClient();
            webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(webClient_DownloadStringCompleted);
            webClient.DownloadStringAsync("http://download.finance.yahoo.com/d/quotes.csv?s=" + this.Simbolo + "&f=l1n&e=.csv");
        }

        void webClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e) {
            try {
                double ret;
                // The reply is split on commas after quotes are stripped; the first field is the
                // rate. A missing second field or a rate that doesn't parse leaves the old values.
                string[] campi = e.Result.Replace("\"", "").Split(new char[] { ',' });
                var nome = campi[1];
                
                if (!double.TryParse(campi[0],
                    NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite
                    | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign
                    | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands,
                    CultureInfo.InvariantCulture, out ret))
                    return;
                // The timestamp moves forward on every parsed reply, while Valore notifies only if
                // the rate differs from the stored one.
                Aggiornamento = DateTime.Now;
                Valore = ret;
            } catch (Exception) {
                // Any failure, including an error reply whose Result throws, is ignored and keeps
                // the previous rate and timestamp.
                return;
            }
        }
        public Boolean Uguale {
            get {
                Boolean ret = false;
                // Example: "EUREUR" has length 6 and "EUR" equals "EUR", so the result is true;
                // "EURUSD" gives false, and any symbol of five characters or fewer gives false
                // without comparing.
                if (Simbolo.Length > 5 && Simbolo.Substring(0, 3) == Simbolo.Substring(3, 3))
                    ret = true;
                return ret;
            }
        }

        public double Valore { 
            get { return _Valore; }
            set { 
                if(value!=Valore){
                    _Valore = value;
                    OnPropertyChanged("Valore");
                }
            }
        }
        public DateTime Aggiornamento { 
            get { return _Aggiornamento; }
            set { 
                if(value!=Aggiornamento){
                    _Aggiornamento = value;
                    OnPropertyChanged("Aggiornamento");
                }
            } 
        }
        public string Simbolo { get; set; }

        #region INotifyPropertyChanged Members

        protected virtual void OnPropertyChanged(String propName) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
