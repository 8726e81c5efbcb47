/*
 * Two startup checks against a remote server. Each check builds a query string from the calling
 * assembly's name, the app language and the trial flag, starts an asynchronous download, and
 * reacts in its completion handler only when the reply is not blank. The update check shows the
 * reply and offers to open the Marketplace page. The user check also sends device identifiers, and
 * on a non-blank reply it sets Parametri.ApplicationLocked, which disables the keypad command in
 * Convertitore.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Net;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Tasks;
using PriroFen.Mobile.Utility;

namespace Converter.Static
{
    public static class MyAppInfo
    {
        public const string Url = "http://www.mellanex.net/wp7app/";


        /// <summary>
        /// Effettua il controllo dell'ultima versione disponibile.
        /// </summary>
        public static void CheckUpdate()
        {
            LicenseInformation l = new LicenseInformation();
            bool isTrial = l.IsTrial();
            // The full name of the assembly whose code called this method is sent as the
            // Application value.
            string name = Assembly.GetCallingAssembly().FullName;

            CubeWebClient clientUpdate = new CubeWebClient();
            clientUpdate.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientUpdate_DownloadStringCompleted);
            clientUpdate.DownloadStringAsync(Url + "update.aspx?Application=" + name + "&Language=" + ApplicationInfo.Language + "&isTrial=" + isTrial);
        }

        /// <summary>
        /// A blank or whitespace reply means there is nothing to offer; any other text becomes the
        /// prompt, and OK opens the Marketplace detail page. Reading Result after a failed download
        /// throws, and the empty catch absorbs that and any other error here.
        /// </summary>
        private static void clientUpdate_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            //Verifica se la versione attuale è disponibile e chiede se si vuole eseguire l'aggiornamento
            try
            {
                if (e.Result.Trim() != "")
                    if (MessageBox.Show(e.Result, "", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        var t = new MarketplaceDetailTask();
                        t.Show();
                    }
            }
            catch { }
        }


        /// <summary>
        /// Controlla l'identificativo dell'utente.
        /// </summary>
        public static void CheckUser()
        {
            LicenseInformation l = new LicenseInformation();
            bool isTrial = l.IsTrial();
            string name = Assembly.GetCallingAssembly().FullName;
            CubeWebClient clientUser = new CubeWebClient();
            clientUser.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientUser_DownloadStringCompleted);
            clientUser.DownloadStringAsync(Url +
                "user.aspx?Marca=" + Identity.Manufacturer +
                "&Modello=" + Identity.DeviceName +
                "&ID=" + Identity.DeviceUniqueIDString +
                "&ANID=" + Identity.WindowsLiveAnonymousID +
                "&Application=" + name +
                "&Language=" + ApplicationInfo.Language +
                "&isTrial=" + isTrial);
        }

        /// <summary>
        /// The lock flag is saved before the message is shown, so it persists across launches until
        /// a later blank reply clears it. If the request fails, the exception skips both branches
        /// and the stored flag stays as it was.
        /// </summary>
        private static void clientUser_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            //Verifica se il telefono non è in black-list
            try
            {
                if (e.Result.Trim() != "")
                {
                    Parametri.ApplicationLocked = true;
                    MessageBox.Show(e.Result);
                    var t = new MarketplaceDetailTask();
                    t.Show();
                }
                else
                {
                    Parametri.ApplicationLocked = false;
                }
            }
            catch { }
        }
    }
}
