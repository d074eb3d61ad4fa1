// Stands in for Android.Content, Android.Content.PM and Android.Content.Res of Mono.Android: the context
// (system services, package manager with the head manifest's version, resources with a phone's display,
// starting activities, services and intents through the phone stand-in), intents, the clipboard (keeps its
// text), contact inserts through the content resolver (kept by the phone), broadcast receivers (the phone
// sends them its broadcasts) and permissions.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using AndroidPhone;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string ClipboardService = "clipboard";
        public const string NotificationService = "notification";
        public const string AlarmService = "alarm";

        public Java.Lang.Object GetSystemService(string name) => Phone.Current.GetSystemService(name);

        public PackageManager PackageManager => new PackageManager();
        public string PackageName => Phone.Current.PackageName;
        public Context ApplicationContext => Android.App.Application.Context;
        public Resources Resources => new Resources();
        public AssetManager Assets => new AssetManager();
        public ContentResolver ContentResolver => new ContentResolver();

        public void StartActivity(Intent intent) => Phone.Current.StartActivity(intent);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public ComponentName StartService(Intent service) => Phone.Current.StartService(service);

        /// <summary>
        /// Empty in this stub, unlike Android, which records the read grant for the other package.
        /// </summary>
        public void GrantUriPermission(string toPackage, Android.Net.Uri uri, ActivityFlags modeFlags) { }
    }

    [Flags]
    public enum ActivityFlags { GrantReadUriPermission = 1, ClearTop = 0x04000000, NewTask = 0x10000000, SingleTop = 0x20000000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ExtraStream = "android.intent.extra.STREAM";

        internal string Action, MimeType;
        internal Android.Net.Uri Data;
        internal Type Component;
        internal ActivityFlags Flags;
        internal Intent Target;

        public Intent() { }
        public Intent(string action) { Action = action; }
        /// <summary>
        /// The packageContext is ignored here; only the class is kept as the target component.
        /// </summary>
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Bundle Extras { get; private set; }

        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        internal Intent Put(string name, object value)
        {
            Extras ??= new Bundle();
            Extras.Values[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => Extras?.GetString(name);

        public bool GetBooleanExtra(string name, bool defaultValue) => Extras != null && Extras.Values.TryGetValue(name, out var v) && v is bool b ? b : defaultValue;

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { MimeType = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; MimeType = type; return this; }

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser) { Target = target };

        public override string ToString()
        {
            var parts = new List<string> { Action ?? Component?.Name };
            if (Data != null) parts.Add(Data.ToString());
            if (MimeType != null) parts.Add("type=" + MimeType);
            if (Extras != null)
                parts.AddRange(Extras.Values.Select(kv => kv.Key + "=" + kv.Value));
            if (Target != null) parts.Add("(" + Target + ")");
            return string.Join(" ", parts);
        }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }

        public string PackageName { get; }
        public string ClassName { get; }
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException { }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute { }

    public class ClipData : Java.Lang.Object
    {
        internal string Text;

        public static ClipData NewPlainText(string label, string text) => new ClipData { Text = text };
    }

    public class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip
        {
            // Always returns a ClipData, even when the clipboard is empty, unlike Android, which
            // returns null when there is no primary clip.
            get => new ClipData { Text = Phone.Current.Clipboard };
            set
            {
                Phone.Current.Clipboard = value?.Text;
                Phone.Record($"clipboard: {value?.Text}");
            }
        }
    }

    public class ContentProviderOperation : Java.Lang.Object
    {
        internal string Uri;
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public static Builder NewInsert(Android.Net.Uri uri) => new Builder(new ContentProviderOperation { Uri = uri.ToString() });

        public class Builder : Java.Lang.Object
        {
            readonly ContentProviderOperation op;

            internal Builder(ContentProviderOperation op) { this.op = op; }

            public Builder WithValue(string key, Java.Lang.Object value) { op.Values[key] = value?.ToString(); return this; }
            public Builder WithValueBackReference(string key, int previousResult) { op.Values[key] = "#" + previousResult; return this; }
            public ContentProviderOperation Build() => op;
        }
    }

    public class ContentProviderResult : Java.Lang.Object
    {
        internal ContentProviderResult(string uri) { Uri = Android.Net.Uri.Parse(uri); }

        public Android.Net.Uri Uri { get; }
    }

    public class ContentResolver : Java.Lang.Object
    {
        public ContentProviderResult[] ApplyBatch(string authority, IList<ContentProviderOperation> operations) =>
            Phone.Current.ApplyContacts(operations);
    }
}

namespace Android.Content.PM
{
    public enum Permission { Granted = 0, Denied = -1 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// The package name and flags do not matter here: any name gets the phone's version name,
        /// whereas Android throws NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            new PackageInfo { PackageName = packageName, VersionName = AndroidPhone.Phone.Current.VersionName };

        public ActivityInfo GetActivityInfo(ComponentName component, PackageInfoFlags flags) => new ActivityInfo();
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
    }

    public class ActivityInfo : Java.Lang.Object
    {
        public int IconResource { get; set; } = 0x7f080001;
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        /// <summary>
        /// Any name gives the same fixed identifier, whereas Android returns 0 when no such
        /// resource exists.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => 0x7f080001;
    }

    public class AssetManager : Java.Lang.Object { }
}
