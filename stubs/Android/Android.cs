// Stands in for the Mono.Android members outside Android.App, Android.Content and the view classes that
// the heads call: Android.Manifest and Android.Resource constants, Android.Runtime, Android.OS (Bundle,
// Build, SystemClock), Android.Util.DisplayMetrics (a phone's screen), Android.Net (Uri, connectivity,
// which reports the phone's network state), the contacts provider constants, and the Android.Hardware and
// Android.Media namespaces, which the heads import without using.
using System.Collections.Generic;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string WriteContacts = "android.permission.WRITE_CONTACTS";
            public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
            public const string ReadCalendar = "android.permission.READ_CALENDAR";
        }
    }

    public sealed class Resource
    {
        public static class Id
        {
            public const int Content = 16908290;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Does nothing here; in Mono.Android this call brings the resource ids of referenced
        /// libraries into line with the app's.
        /// </summary>
        public static void UpdateIdValues() { }
    }

    [System.AttributeUsage(System.AttributeTargets.Parameter | System.AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : System.Attribute { }
}

namespace Android.OS
{
    public interface IParcelable { }

    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public ICollection<string> KeySet() => Values.Keys;

        public string GetString(string key) => Values.TryGetValue(key, out var v) ? v as string : null;

        public string GetString(string key, string defaultValue) => GetString(key) ?? defaultValue;
    }

    public enum BuildVersionCodes { M = 23, O = 26, Tiramisu = 33 }

    public static class Build
    {
        /// <summary>
        /// Manufacturer and VERSION.SdkInt are fixed in this stub (the latter at Tiramisu, level
        /// 33), while Android reports those of the device the app runs on.
        /// </summary>
        public static string Manufacturer => "Google";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public static class SystemClock
    {
        public static long ElapsedRealtime() => System.Environment.TickCount64;
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at 1080 × 2340 pixels and density 3 in this stub; Android fills these in from the
        /// real display.
        /// </summary>
        public int WidthPixels { get; } = 1080;
        public int HeightPixels { get; } = 2340;
        public float Density { get; } = 3f;
    }
}

namespace Android.Hardware
{
    /// <summary>Only the namespace is imported by the heads.</summary>
    public class SensorManager : Java.Lang.Object { }
}

namespace Android.Media
{
    /// <summary>Only the namespace is imported by the heads.</summary>
    public class AudioManager : Java.Lang.Object { }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => text;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => AndroidPhone.Phone.Current.Online ? new NetworkInfo() : null;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// Always true here, so any active network counts as connected; on Android a network that
        /// is still connecting reports false.
        /// </summary>
        public bool IsConnected => true;
    }
}

namespace Android.Provider
{
    public enum PhoneDataKind { Custom = 0 }

    public enum EmailDataKind { Custom = 0 }

    public static class ContactsContract
    {
        public const string Authority = "com.android.contacts";

        public static class RawContacts
        {
            public static Android.Net.Uri ContentUri => Android.Net.Uri.Parse("content://com.android.contacts/raw_contacts");

            public static class InterfaceConsts
            {
                public const string AccountType = "account_type";
                public const string AccountName = "account_name";
            }
        }

        public static class Data
        {
            public static Android.Net.Uri ContentUri => Android.Net.Uri.Parse("content://com.android.contacts/data");

            public static class InterfaceConsts
            {
                public const string RawContactId = "raw_contact_id";
                public const string Mimetype = "mimetype";
            }
        }

        public static class CommonDataKinds
        {
            public static class StructuredName
            {
                public const string ContentItemType = "vnd.android.cursor.item/name";
                public const string GivenName = "data2";
                public const string FamilyName = "data3";
            }

            public static class Phone
            {
                public const string ContentItemType = "vnd.android.cursor.item/phone_v2";
                public const string Number = "data1";

                public static class InterfaceConsts
                {
                    public const string Type = "data2";
                    public const string Label = "data3";
                }
            }

            public static class Email
            {
                public const string ContentItemType = "vnd.android.cursor.item/email_v2";
                public const string Address = "data1";

                public static class InterfaceConsts
                {
                    public const string Type = "data2";
                    public const string Label = "data3";
                }
            }
        }
    }
}
