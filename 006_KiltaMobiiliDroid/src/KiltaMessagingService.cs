/*
 * Handles Firebase Cloud Messaging on Android. KiltaMessagingService turns an incoming push into a
 * local notification that opens SplashActivity and, when the data payload carries a Badge value,
 * passes it to the badge updater. MyFirebaseIIDService stores each refreshed device token in
 * PersistentSettings.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Firebase.Messaging;
using KiltaMobiili.Asetukset;
using KiltaMobiili.Droid.DependencyServices;
using KiltaMobiili.Settings;
using Xamarin.Forms;

namespace KiltaMobiili.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class KiltaMessagingService : FirebaseMessagingService
    {
        private const string TAG = "KiltaMsgService";
        public override void OnMessageReceived(RemoteMessage message)
        {
            RemoteMessage.Notification notification = message.GetNotification();
            // A notification is shown only when the push has a notification part with both title
            // and body; data-only messages can still update the badge below.
            if (null != notification && null != notification.Title && null != notification.Body)
                CreateLocalNotification(notification.Body, notification.Title);
            if (null != message.Data && message.Data.TryGetValue("Badge", out string badgeValue))
            {
                // Badge must be integer text such as "3"; int.Parse throws on anything else.
                int badge = int.Parse(badgeValue);
                UpdateBadge_Android updateBadge_Android = new UpdateBadge_Android();
                updateBadge_Android.UpdateBadgeNumber(badge);
            }
        }

        private void CreateLocalNotification(string messageBody, string title)
        {
            var activity = (Activity)Forms.Context;
            Intent intent = new Intent(this, typeof(Garvivel.Droid.SplashActivity));
            intent.PutExtra("StartedFromPushNotification", true);
            // ClearTop with SingleTop brings an already running SplashActivity to the front
            // instead of starting a second copy.
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.SingleTop);
            PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.UpdateCurrent);

            // The small icon reuses the icon resource declared for the activity currently held by
            // Forms.Context.
            var activityInfo = Forms.Context.PackageManager.GetActivityInfo(activity.ComponentName, 0);

            Notification.Builder notificationBuilder = new Notification.Builder(this)
                .SetContentTitle(title)
                .SetContentText(messageBody)
                .SetExtras(intent.Extras)
                .SetSmallIcon(Icon.CreateWithResource(Forms.Context, activityInfo.IconResource))
                .SetContentIntent(pendingIntent)
                .SetAutoCancel(true);

            NotificationManager notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;

            // The id is fixed at 0, so each new push replaces the previous notification instead of
            // adding another.
            notificationManager.Notify(0, notificationBuilder.Build());
        }
    }

    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : Firebase.Iid.FirebaseInstanceIdService
    {
        private const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            PersistentSettings.DeviceToken = Firebase.Iid.FirebaseInstanceId.Instance.Token;
        }
    }
}
