// Stands in for the Java types of Mono.Android that the Android heads use: Java.Lang.Object (the base
// of the Android objects, with the implicit conversions from string and int that ContentValues-style
// calls rely on), Java.Lang.RuntimeException, Java.IO.File and Java.Util.Locale (the device locale,
// taken from this machine's current culture).
using System.Globalization;

namespace Java.Lang
{
    public class Object
    {
        internal readonly object Value;

        public Object() { }

        internal Object(object value) { Value = value; }

        public static implicit operator Object(string value) => value == null ? null : new Object(value);

        public static implicit operator Object(int value) => new Object(value);

        public override string ToString() => Value?.ToString() ?? base.ToString();
    }

    public class RuntimeException : System.Exception
    {
        public RuntimeException() { }

        public RuntimeException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { AbsolutePath = System.IO.Path.GetFullPath(pathname); }

        public string AbsolutePath { get; }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        /// <summary>The device locale: this machine's culture; the invariant culture counts as en_US.</summary>
        public static Locale Default
        {
            get
            {
                var culture = CultureInfo.CurrentCulture;
                if (string.IsNullOrEmpty(culture.Name))
                    return new Locale("en", "US");
                var region = culture.Name.Contains('-') ? new RegionInfo(culture.Name).TwoLetterISORegionName : "";
                return new Locale(culture.TwoLetterISOLanguageName, region);
            }
        }

        public Locale(string language, string country) { Language = language; Country = country; }

        public string Language { get; }

        public string Country { get; }

        public override string ToString() => Country == "" ? Language : Language + "_" + Country;
    }
}
