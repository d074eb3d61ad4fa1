// Stands in for the Android libraries the heads call beside Mono.Android: Google Play services
// availability, AndroidX (permission checks and requests, answered by the phone stand-in; FileProvider;
// ViewPager), Material (Snackbar, printed and recorded; TabLayout), Firebase messaging and instance id
// (the phone delivers messages and tokens to the head's services: Phone.DeliverPush, Phone.NewToken),
// and ShortcutBadger (the launcher badge, printed and recorded).
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidPhone;

namespace Android.Gms.Common
{
    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Always reports Success here, so the Play services check passes on any machine, whereas
        /// on a device it reflects the services actually installed.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        public bool IsUserResolvableError(int errorCode) => false;
    }

    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        /// <summary>
        /// Always false here, so heads never show a rationale; Android answers true once the user
        /// has denied the permission without choosing not to be asked again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;

        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) =>
            Phone.Current.RequestPermissions(activity, permissions, requestCode);
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) =>
            Phone.Current.HasPermission(permission) ? Permission.Granted : Permission.Denied;
    }

    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// Builds the uri from the authority and the bare file name; the AndroidX FileProvider maps
        /// the path through its configured roots and throws for a file outside them.
        /// </summary>
        public static global::Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            global::Android.Net.Uri.Parse("content://" + authority + "/" + System.IO.Path.GetFileName(file.AbsolutePath));
    }
}

namespace AndroidX.ViewPager.Widget
{
    public class ViewPager : global::Android.Views.ViewGroup
    {
        public ViewPager(Context context) : base(context) { }
    }
}

namespace Google.Android.Material.Snackbar
{
    public abstract class BaseTransientBottomBar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;
    }

    public class Snackbar : BaseTransientBottomBar
    {
        string text, action;

        public static Snackbar Make(global::Android.Views.View view, string text, int duration) => new Snackbar { text = text };

        public Snackbar SetAction(string text, Action<global::Android.Views.View> listener) { action = text; return this; }

        public void Show() => Phone.Record("snackbar: " + text + (action != null ? $" [{action}]" : ""));
    }
}

namespace Google.Android.Material.Tabs
{
    public class TabLayout : global::Android.Views.ViewGroup
    {
        public TabLayout(Context context) : base(context) { }

        public class Tab : Java.Lang.Object { }

        public interface IOnTabSelectedListener
        {
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
            void OnTabReselected(Tab tab);
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }

        public virtual void OnNewToken(string token) { }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        internal Notification notification;

        public System.Collections.Generic.IDictionary<string, string> Data { get; set; }

        /// <summary>The notification part of the message (its title and body), or null for a data message.</summary>
        public Notification GetNotification() => notification;

        public class Notification : Java.Lang.Object
        {
            public string Title { get; set; }
            public string Body { get; set; }
        }
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh() { }
    }

    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>The token the phone last handed out (Phone.NewToken).</summary>
        public string Token => Phone.Current?.FirebaseToken;
    }
}

namespace ME.Leolin.Shortcutbadger
{
    public static class ShortcutBadger
    {
        public static bool ApplyCount(Context context, int badgeCount)
        {
            Phone.Record("badge: " + badgeCount);
            return true;
        }

        public static bool RemoveCount(Context context)
        {
            Phone.Record("badge: cleared");
            return true;
        }
    }
}
