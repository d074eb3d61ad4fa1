/*
 * Puts a placeholder from the app settings in place of null or empty field values; the placeholder
 * is read only once.
 */
using KiltaMobiili.Asetukset;

namespace KiltaMobiili.AppComponents
{
    public class FieldHelper
    {
        private FieldHelper()
        {
        }

        private static readonly string Merkki = AsetuksetBase.HaeAsetukset().TyhjakenttaMerkki;

        public static string SetValue(string Value)
        {
            return !string.IsNullOrEmpty(Value) ? Value : Merkki;
        }
    }
}
