// Stands in for Android.App of Mono.Android: activities (their lifecycle is run by the phone stand-in),
// the application context, services (an IntentService handles its intent on a worker thread), pending
// intents, notifications (printed, and kept by the phone until tapped), the keyguard (which reports the
// phone's lock), the alarm manager (its alarms are kept by the phone, which fires them), task stacks, and
// the manifest attributes.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidPhone;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Activity : Context
    {
        public Intent Intent { get; set; }

        public ComponentName ComponentName => new ComponentName(PackageName, GetType().FullName);

        public bool IsFinishing { get; private set; }

        /// <summary>Between OnStart and OnStop: the activity is on the screen.</summary>
        internal bool Started { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        public Android.Views.View FindViewById(int id) => new Android.Views.View(this);

        public void Finish() { IsFinishing = true; Phone.Current.Finish(this); }

        public void FinishAffinity() { IsFinishing = true; Phone.Current.Close("the app closed itself"); }

        internal void Create(Bundle bundle) => OnCreate(bundle);
        internal void NewIntent(Intent intent) => OnNewIntent(intent);
        internal void Start() { Started = true; OnStart(); }
        internal void Resume() => OnResume();
        internal void Pause() => OnPause();
        internal void Stop() { Started = false; OnStop(); }
        internal void Destroy() => OnDestroy();
    }

    public class Application : Context
    {
        public static Context Context => Phone.Current.AppContext;
    }

    public class Service : Context { }

    public abstract class IntentService : Service
    {
        protected IntentService(string name) { }

        protected abstract void OnHandleIntent(Intent intent);

        /// <summary>What the service's worker thread does with a started intent.</summary>
        internal void Handle(Intent intent) => OnHandleIntent(intent);
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x08000000, NoCreate = 0x20000000, OneShot = 0x40000000 }

    public class PendingIntent : Java.Lang.Object
    {
        internal Intent Intent;
        internal bool Broadcast;

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent { Intent = intent };

        /// <summary>With NoCreate: the pending broadcast that an alarm of the phone holds for the same action, or null.</summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            flags.HasFlag(PendingIntentFlags.NoCreate) ? Phone.Current.AlarmFor(intent) : new PendingIntent { Intent = intent, Broadcast = true };
    }

    public class Notification : Java.Lang.Object
    {
        internal string Title, Text;
        internal PendingIntent ContentIntent;
        internal bool AutoCancel;

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();

            public Builder(Context context) { }

            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetExtras(Bundle extras) => this;
            public Builder SetSmallIcon(Android.Graphics.Drawables.Icon icon) => this;
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
            public Notification Build() => n;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification) => Phone.Current.Notify(id, notification);
    }

    public class KeyguardManager : Java.Lang.Object
    {
        public bool IsDeviceSecure => Phone.Current.DeviceSecure;
    }

    public enum AlarmType { ElapsedRealtime = 3 }

    public class AlarmManager : Java.Lang.Object
    {
        /// <summary>The phone keeps the alarm (one per action) until it reboots; Phone.FireAlarms sends it.</summary>
        public void SetInexactRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) =>
            Phone.Current.SetAlarm(operation, intervalMillis);
    }

    public class TaskStackBuilder : Java.Lang.Object
    {
        Intent next;

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder();
        /// <summary>Android reads the activity's parent from it: a null activity throws.</summary>
        public TaskStackBuilder AddParentStack(Activity sourceActivity) => sourceActivity != null ? this : throw new Java.Lang.RuntimeException("java.lang.NullPointerException: sourceActivity");
        public TaskStackBuilder AddNextIntent(Intent nextIntent) { next = nextIntent; return this; }
        public PendingIntent GetPendingIntent(int requestCode, PendingIntentFlags flags) => new PendingIntent { Intent = next };
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool Exported { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }
}
