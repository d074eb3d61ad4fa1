/*
 * Reports the default Java locale as a region code and a lowercase language code.
 */
using Android.Content;
using KiltaMobiili.AppComponents;
using Xamarin.Essentials;
using Xamarin.Forms;
using Locale = Java.Util.Locale;

[assembly: Dependency(typeof(KiltaMobiili.Droid.DependencyServices.Locale_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class Locale_Android : ILocale
    {
        public string GetCurrentRegion()
        {
            // A locale string such as fi_FI splits into two parts and gives FI; a bare fi has one
            // part and gives an empty string.
            string[] parts = Locale.Default.ToString().Split('_');
            if (parts.Length > 1)
                return parts[parts.Length - 1];
            else
                return string.Empty;
        }

        public string GetCurrentLanguageCode()
        {
            return Locale.Default.Language.ToLower();
        }
    }
}
