using System;
using System.Linq;
using System.Reflection;
using Converter.Model;
using Converter.Res;
using Converter.Static;
using Converter.ViewModel;
using Xunit;

namespace Converter.Tests
{
    public class ConvertitoreTest
    {
        [Fact]
        public void LeValuteVengonoDaValuteXml()
        {
            Convertitore convertitore = Telefono.ApriConvertitore();

            Assert.Equal(10, convertitore.Valute.Count());
            Assert.Equal("Euro (EUR)", convertitore.Valute.Single(v => v.Simbolo == "EUR").Descrizione);
        }

        [Fact]
        public void IlTastierinoComponeInputEOutputSegueIlCambio()
        {
            Convertitore convertitore = Telefono.ApriConvertitore(new Cambio { Simbolo = "EURUSD=X", Valore = 2, Aggiornamento = DateTime.Now });

            foreach (string tasto in new[] { "1", "2", ".", "5", ".", "3" })
                convertitore.DigitCommand.Execute(tasto);
            Assert.Equal(12.53, convertitore.Input);
            Assert.Equal(12.53 * 2, convertitore.Output);

            convertitore.DigitCommand.Execute("-");
            Assert.Equal(12.5, convertitore.Input);
            convertitore.DigitCommand.Execute("-");
            convertitore.DigitCommand.Execute("-");
            Assert.Equal(1, convertitore.Input);
            convertitore.DigitCommand.Execute("c");
            Assert.Equal(0, convertitore.Input);
        }

        [Fact]
        public void InvertiScambiaFromETo()
        {
            Convertitore convertitore = Telefono.ApriConvertitore();

            convertitore.InvertiCommand.Execute(null);

            Convertitore dopo = new Convertitore();
            Assert.Equal("USD", dopo.From.Simbolo);
            Assert.Equal("EUR", dopo.To.Simbolo);
        }

        [Fact]
        public void LIntervalloDiAggiornamentoEInOre()
        {
            Telefono.Avvia();
            StatoApplicazione stato = new StatoApplicazione();

            stato.RefreshCambio = 5;

            Assert.Equal(TimeSpan.FromHours(5), Parametri.RefreshCambio);
            Assert.Equal(5, stato.RefreshCambio);
        }

        [Fact]
        public void LinguaLeggeLeStringheDalResx()
        {
            Assert.Equal("Converter", Local.AppName);
            foreach (PropertyInfo stringa in typeof(Local).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)))
                Assert.False(string.IsNullOrEmpty((string)stringa.GetValue(null)), stringa.Name);
        }
    }
}
