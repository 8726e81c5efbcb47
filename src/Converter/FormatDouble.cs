using System;
using System.Windows.Data;

namespace Converter.Converter
{
    /// <summary>
    /// Converte un double in una stringa numerico formattato per lo schermo
    /// </summary>
    public class FormatDouble : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Formats a double so the screen shows at most the given number of characters, trimming
        /// decimals only. The parameter is the character limit as text, and a non-numeric parameter
        /// counts as 0.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int numChar;
            Int32.TryParse(parameter.ToString(), out numChar);
            
            if (value is Double)
            {
                // The default ToString uses the current culture, so the separator may be ',' or
                // '.'.
                String res = ((Double)value).ToString();

                // Taglia solo le cifre decimali: la parte intera o l'esponente che non ci stanno restano interi.
                int separatore = res.IndexOfAny(new char[] { ',', '.' });
                // Worked example with a limit of 6: "1234.56789" becomes "1234.5". With a limit of
                // 5 it becomes "1234." and then "1234" below.
                if (res.Length > numChar && separatore >= 0 && !res.Contains("E"))
                    res = res.Substring(0, Math.Max(numChar, separatore));

                if (res.EndsWith(",")||res.EndsWith("."))
                    res = res.Substring(0, res.Length - 1);

                return res;
            }

            // Anything other than a double produces null.
            return null;
        }

        /// <summary>
        /// One-way converter: converting back always yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
