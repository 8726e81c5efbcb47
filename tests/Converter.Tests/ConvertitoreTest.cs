using System;
using System.Collections.Generic;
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
        /// <summary>
        /// The converter that RootFrame's first page binds, with a fresh EUR to USD rate of 2 in the store.
        /// </summary>
        private static Convertitore ApriConCambio()
        {
            App app = Telefono.Avvia();
            Parametri.Cambi = new List<Cambio> { new Cambio { Simbolo = "EURUSD=X", Valore = 2, Aggiornamento = DateTime.Now } };
            return (Convertitore)Telefono.ApriMainPage(app).DataContext;
        }

        [Fact]
        public void LeValuteVengonoDaValuteXml()
        {
            Convertitore convertitore = (Convertitore)Telefono.ApriMainPage(Telefono.Avvia()).DataContext;

            Assert.Equal(10, convertitore.Valute.Count());
            Assert.Equal("Euro (EUR)", convertitore.Valute.Single(v => v.Simbolo == "EUR").Descrizione);
        }

        [Fact]
        public void IlTastierinoComponeInputEOutputSegueIlCambio()
        {
            Convertitore convertitore = ApriConCambio();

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
            Convertitore convertitore = ApriConCambio();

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
            Assert.Equal("Converter", new StatoApplicazione().Lingua.GetType().GetProperty("AppName").GetValue(null));
            foreach (PropertyInfo stringa in typeof(Local).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)))
                Assert.False(string.IsNullOrEmpty((string)stringa.GetValue(null)), stringa.Name);
        }
    }
}
