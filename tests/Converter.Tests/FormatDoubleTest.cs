using System.Globalization;
using Converter.Converter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Converter.Tests
{
    public class FormatDoubleTest
    {
        [Theory]
        [InlineData(1234.5678, "6", "1234.5")]
        [InlineData(1234.5678, "5", "1234")]
        [InlineData(123456789.5, "5", "123456789")]
        [InlineData(1.5E-20, "5", "1.5E-20")]
        public void TagliaAllaLarghezzaDelParametroESenzaSeparatoreFinale(double valore, string larghezza, string atteso)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            object testo = new FormatDouble().Convert(valore, typeof(string), larghezza, CultureInfo.InvariantCulture);

            Assert.Equal(atteso, testo);
        }
    }
}
