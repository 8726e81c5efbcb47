/*
 * Exposes shared settings, localized strings and a navigation command for views to bind to. Most
 * properties read or write the static Parametri values directly, so every instance works on the
 * same state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using PriroFen.Mobile.Utility;
using Converter.Static;
using Converter.Model;
using Converter.Res;

namespace Converter.ViewModel {
    public class StatoApplicazione : ModelBase {
        private RepCmd<string> _NavigateCommand;

        public StatoApplicazione() { }
        public int RefreshCambio {
            // The setting is stored as a TimeSpan but shown in whole hours; a value of 1.5 hours
            // reads back as 1 because the cast truncates.
            get { return (int)Parametri.RefreshCambio.TotalHours; }
            set { Parametri.RefreshCambio = TimeSpan.FromHours(value); }
        }

        #region Lingua
        public Local Lingua { get { return lingua; } }

        /// <summary>
        /// Static, so every instance returns the same Local object.
        /// </summary>
        private static Local lingua = new Local();
        #endregion 

        public string UrlMain { get { return Parametri.UrlMain; } }
        public string UrlSetting { get { return Parametri.UrlSetting; } }

        #region NavigateCommand

        private void intNavigateCommand(string s) {
            // The command parameter is used as a relative URI for the root frame.
            Parametri.RootVisual.Navigate(new Uri(s, UriKind.Relative));
        }
        private Boolean CanNavigateCommandExecute(string s) {
            if (s == null) return false;
            // Navigation is refused for a null target and while the application is locked.
            return !Parametri.ApplicationLocked;
        }

        public ICommand NavigateCommand {
            get {
                // Built on first read and reused afterwards, so every binding gets the same
                // command object.
                if (_NavigateCommand == null)
                    _NavigateCommand = new RepCmd<string>((P) => intNavigateCommand(P),
                        e => CanNavigateCommandExecute(e));
                return _NavigateCommand;
            }
        }
        #endregion
    }
}
