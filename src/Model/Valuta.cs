/*
 * A currency with a symbol and a description; two instances count as equal, and hash alike, by
 * symbol alone.
 */
using System;

namespace Converter.Model
{
    public class Valuta
    {
        public string Simbolo { get; set; }
        public string Descrizione { get; set; }

        public override bool Equals(object obj)
        {
            // A null argument is unequal; otherwise only Simbolo is compared, so EUR with two
            // different descriptions still matches.
            if (obj == null)
                return false;
            else if (this.Simbolo == ((Valuta)obj).Simbolo)
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            return Simbolo.GetHashCode();
        }
    }
}
