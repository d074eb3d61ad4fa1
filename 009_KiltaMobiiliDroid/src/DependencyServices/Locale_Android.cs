/*
 * Reads the device's default Java locale for shared code. The region is the last
 * underscore-separated part, so "fi_FI" gives "FI" and "fi" gives an empty string. The language
 * code is returned in lower case.
 */
using System;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Droid.DependencyServices;
using Java.Util;
using Xamarin.Forms;

[assembly: Dependency(typeof(Locale_Android))]

namespace KiltaMobiili.Droid.DependencyServices
{
    public class Locale_Android : ILocale
    {
        public string GetCurrentRegion()
        {
            var locale = Locale.Default.ToString();
            var array = locale.Split('_');
            return array.Length > 1 ? array[array.Length - 1] : String.Empty;
        }

        public string GetCurrentLanguageCode()
        {
            return Locale.Default.Language.ToLower();
        }
    }
}
