using System;
using System.Linq;
using System.Text.RegularExpressions;
using Converter.Res;
using Converter.Static;
using Converter.View;
using Converter.ViewModel;
using Xunit;

namespace Converter.Tests
{
    public class AvvioTest
    {
        [Theory]
        [InlineData("ok", 2)]
        [InlineData("cancel", 1)]
        public void InProvaChiedeDiComprareEConOkApreIlMarketplace(string risposta, int marketplace)
        {
            App app = Telefono.Avvia(risposta + "\n");

            Telefono.Lancia(app);

            // The user check's refusal opens the marketplace once more.
            Assert.Contains("MessageBox: " + Local.Msg1, Telefono.Uscita);
            Assert.Equal(marketplace, Regex.Matches(Telefono.Uscita, "Marketplace").Count);
            Assert.DoesNotContain("MessageBox: Version", Telefono.Uscita);
        }

        [Fact]
        public void NavigateCommandApreLaPaginaDellUrlMaNonConLAppBloccata()
        {
            App app = Telefono.Avvia();
            Telefono.ApriMainPage(app);
            StatoApplicazione stato = new StatoApplicazione();

            stato.NavigateCommand.Execute(stato.UrlSetting);
            Assert.IsType<Settaggi>(app.RootFrame.Content);
            stato.NavigateCommand.Execute(stato.UrlMain);
            Assert.IsType<MainPage>(app.RootFrame.Content);

            Parametri.ApplicationLocked = true;
            Assert.False(stato.NavigateCommand.CanExecute(stato.UrlSetting));
        }

        [Fact]
        public void UnConvertitoreRileggeCioCheIlPrecedenteHaSalvato()
        {
            Telefono.Avvia();
            Convertitore primo = new Convertitore();
            primo.From = primo.Valute.Single(v => v.Simbolo == "GBP");
            primo.To = primo.Valute.Single(v => v.Simbolo == "JPY");
            primo.Input = 12.5;

            Convertitore secondo = new Convertitore();

            Assert.Equal("GBP", secondo.From.Simbolo);
            Assert.Equal("JPY", secondo.To.Simbolo);
            Assert.Equal(12.5, secondo.Input);
        }
    }
}
