/*
 * Handles Firebase push messages. A message whose notification has both a title and a body is
 * shown as a local notification that opens the splash activity, and a "Badge" data value sets the
 * app badge count. A newly issued push token is stored in PersistentSettings.
 */
using System;
using Android.App;
using Android.Content;
using Firebase.Messaging;
using KiltaMobiili.Droid.DependencyServices;
using KiltaMobiili.Settings;
using Xamarin.Forms;

namespace KiltaMobiili.Droid
{
    /// <summary>
    /// Service for push notifications.
    /// </summary>
    [Service(Exported = true)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class KiltaMessagingService : FirebaseMessagingService
    {
        const string TAG = "KiltaMsgService";

        /// <summary>
        /// Called when a message is received.
        /// </summary>
        public override void OnMessageReceived(RemoteMessage message)
        {
            var notification = message.GetNotification();
            if (notification != null
                && notification.Title != null
                && notification.Body != null)
            {
                CreateLocalNotification(notification.Body, notification.Title);
            }

            if (message.Data != null
                && message.Data.TryGetValue("Badge", out string badgeString))
            {
                // Int32.Parse throws on a badge value such as "" or "5a", which ends the handling
                // of that message.
                var number = Int32.Parse(badgeString);
                var badger = new UpdateBadge_Android();
                badger.UpdateBadgeNumber(number);
            }
        }

        void CreateLocalNotification(string messageBody, string title)
        {
            // The current Forms activity supplies the notification icon, so this needs a running
            // activity.
            var activity = (Activity)Forms.Context;
            Intent intent = new Intent(this, typeof(Evdanor.Droid.SplashActivity));
            // This extra tells the launched activity that it was opened from a notification.
            intent.PutExtra("StartedFromPushNotification", true);
            intent.AddFlags(Android.Content.ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.SingleTop);

            // Request code 0 with UpdateCurrent makes every notification share one PendingIntent,
            // whose extras are replaced by the latest ones.
            PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, intent,
                                PendingIntentFlags.UpdateCurrent);

            var activityInfo = Forms.Context.PackageManager.GetActivityInfo(
                activity.ComponentName, default(Android.Content.PM.PackageInfoFlags));

            var notificationBuilder = new Notification.Builder(this)
              .SetContentTitle(title)
              .SetContentText(messageBody)
              .SetExtras(intent.Extras)
              .SetSmallIcon(Android.Graphics.Drawables.Icon.CreateWithResource(Forms.Context, activityInfo.IconResource))
              .SetContentIntent(pendingIntent)
              .SetAutoCancel(true);

            var notificationManager = GetSystemService("notification") as NotificationManager;
            // Every notification uses id 0, so a new one replaces the previous one in the
            // notification shade.
            notificationManager.Notify(0, notificationBuilder.Build());
        }

        // Has no body; badge counts are set through UpdateBadge_Android in OnMessageReceived.
        public void UpdateBadge(int number)
        {
        }

        /// <summary>
        /// Called when new push notification token is generated.
        /// </summary>
        public override void OnNewToken(string token)
        {
            PersistentSettings.DeviceToken = token;
        }
    }
}
