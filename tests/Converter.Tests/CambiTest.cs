using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Converter.Model;
using Converter.Static;
using Converter.ViewModel;
using Xunit;

namespace Converter.Tests
{
    public class CambiTest
    {
        [Fact]
        public void ScegliendoLeValuteIlCambioArrivaDalServizioEOutputLoSegue()
        {
            Convertitore convertitore = Telefono.ApriConvertitore();
            convertitore.Input = 10;
            ConcurrentQueue<string> notifiche = new ConcurrentQueue<string>();
            convertitore.PropertyChanged += (sender, e) => notifiche.Enqueue(e.PropertyName);

            convertitore.To = convertitore.Valute.Single(v => v.Simbolo == "GBP");
            Cambio cambio = convertitore.SelCambio;

            Telefono.Attendi(() => notifiche.Contains("Output"));
            Assert.Equal(0.755 / 0.86, cambio.Valore, 5);
            Assert.Equal(10 * cambio.Valore, convertitore.Output);
            Telefono.Attendi(() => Parametri.Cambi.Any(c => c.Simbolo == "EURGBP=X"));
        }

        [Fact]
        public void AggiornaTuttiSalvaOgniCoppia()
        {
            Convertitore convertitore = Telefono.ApriConvertitore();
            Assert.False(convertitore.RefreshAllCommand.CanExecute(true));

            convertitore.RefreshAllCommand.Execute(convertitore.RefreshInCorso);

            Telefono.Attendi(() => !convertitore.RefreshInCorso);
            // RefreshInCorso turns false just before the pairs are saved.
            Telefono.Attendi(() => Parametri.Cambi.Count == convertitore.Valute.Count() * convertitore.Valute.Count());
            Assert.Equal(155.5 / 0.755, Parametri.Cambi.Single(c => c.Simbolo == "GBPJPY=X").Valore, 3);
        }

        [Fact]
        public void UnCambioSalvatoPiuVecchioDiRefreshCambioVieneRichiesto()
        {
            Convertitore convertitore = Telefono.ApriConvertitore(new Cambio { Simbolo = "EURUSD=X", Valore = 5, Aggiornamento = DateTime.Now.AddHours(-3) });
            ConcurrentQueue<string> notifiche = new ConcurrentQueue<string>();
            convertitore.PropertyChanged += (sender, e) => notifiche.Enqueue(e.PropertyName);

            Cambio cambio = convertitore.SelCambio;

            Telefono.Attendi(() => notifiche.Contains("Output"));
            Assert.Equal(1 / 0.86, cambio.Valore, 5);
            Telefono.Attendi(() => Parametri.Cambi.Any(c => c.Simbolo == "EURUSD=X" && c.Valore == cambio.Valore));
        }

        [Fact]
        public void UnaRispostaNonNumericaLasciaIlCambioDiPrima()
        {
            DateTime aggiornamento = DateTime.Now.AddHours(-3);
            Convertitore convertitore = Telefono.ApriConvertitore(new Cambio { Simbolo = "EURXYZ=X", Valore = 5, Aggiornamento = aggiornamento });
            convertitore.To = new Valuta { Simbolo = "XYZ", Descrizione = "Unknown (XYZ)" };

            Cambio cambio = convertitore.SelCambio;

            // The reply is N/A: wait for it, then give its handler time to show a change.
            Telefono.Attendi(() => Telefono.Uscita.Contains("EURXYZ=X"));
            Assert.False(SpinWait.SpinUntil(() => cambio.Valore != 5 || cambio.Aggiornamento != aggiornamento, TimeSpan.FromSeconds(1)));
        }

        [Fact]
        public void LAppVecchiaVieneAvvisataEIlRifiutoDellUtenteLaBlocca()
        {
            App app = Telefono.Avvia("cancel\ncancel\n");
            Telefono.Servizi.UltimaVersione = new Version(9, 0);
            Convertitore convertitore = (Convertitore)Telefono.ApriMainPage(app).DataContext;

            Telefono.Lancia(app);

            Telefono.Attendi(() => Telefono.Uscita.Contains("MessageBox: Version 9.0 is out"));
            Assert.True(Parametri.ApplicationLocked);
            Assert.False(convertitore.DigitCommand.CanExecute("1"));
            StatoApplicazione stato = new StatoApplicazione();
            Assert.False(stato.NavigateCommand.CanExecute(stato.UrlSetting));
        }
    }
}
