/*
 * Polls the web API in the background for new mobile messages and notifies the user about them. A
 * broadcast with the IntentIdKT action starts NotifierServiceKT, and OnHandleIntent runs
 * CheckMessages and then ScheduleNextUpdate. CheckMessages stores new messages locally, posts a
 * notification and updates the badge. ScheduleNextUpdate arms the repeating alarm if none exists.
 * Settings and the authentication manager are captured once in the constructor and shared by every
 * check.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.Droid.DependencyServices;
using KiltaMobiili.Language;
using Xamarin.Forms;

namespace KiltaMobiili.Droid.Services
{
    [Service(Exported = true)]
    [IntentFilter(new[] { IntentIdKT })]
    public class NotifierServiceKT : NotifierServiceBase
    {
        // This action string ties together the service's intent filter, the alarm's broadcast
        // intent and NotifierServiceStartupReceiver's filter, so all three must match.
        internal const string IntentIdKT = "fi.Britefen.RalmezaMobiilijasenkortti";

        public NotifierServiceKT() : base(IntentIdKT)
        {
        }
    }

    /// <summary>
    /// Per https://blog.xamarin.com/create-messaging-xamarin-forms-app-part4/ slightly modified to ensure alarm is activated on phone reboots
    /// </summary>
    [Service(Exported = true)]
    public abstract class NotifierServiceBase : IntentService
    {
        /// <summary>
        /// Incremented per notification so notifications from one service instance get distinct ids
        /// and do not replace each other.
        /// </summary>
        private int lastNotificationId = 0;
        private AsetuksetBase asetukset;
        private KiltaAuthenticationManager authenticationManager;
        protected readonly string intentId;

        /// <summary>
        /// Serialises CheckMessages within one instance so two checks never read the latest id and
        /// insert messages at the same time.
        /// </summary>
        private object lockObj = new object();

        public NotifierServiceBase(string intentId) : base(intentId)
        {
            this.intentId = intentId;

            // Milliseconds: 900000 ms is 15 × 60 × 1000, a quarter hour between checks.
            AlarmInterval = 900000; //15 minutes

            asetukset = AsetuksetBase.HaeAsetukset();
            authenticationManager = KiltaAuthenticationManager.GetInstance(asetukset.WebApiUrl);
        }

        private bool IsAlarmSet()
        {
            try
            {
                // NoCreate returns the existing matching PendingIntent or null, so this only tests
                // for a pending alarm and creates nothing; any exception counts as no alarm.
                return PendingIntent.GetBroadcast(this, 0,
                                                  new Intent(intentId),
                                                  PendingIntentFlags.NoCreate) != null;
            }
            catch
            {
                return false;
            }
        }

        public long AlarmInterval { get; set; }

        void ScheduleNextUpdate()
        {
            // The alarm repeats by itself, so it is armed only once rather than on every run.
            if (IsAlarmSet())
                return;

            string strAlarmService = Context.AlarmService;
            AlarmManager alarmManager = (AlarmManager)GetSystemService(strAlarmService);
            Intent intent = new Intent(intentId);
            PendingIntent pending = PendingIntent.GetBroadcast(this, 0, intent, PendingIntentFlags.UpdateCurrent);
            long interval = AlarmInterval;
            // On the elapsed-since-boot clock the first broadcast comes about 900000 ms from now,
            // then roughly every 15 minutes; inexact timing lets Android batch it.
            long triggerTime = SystemClock.ElapsedRealtime() + interval;
            alarmManager.SetInexactRepeating(AlarmType.ElapsedRealtime, triggerTime, interval, pending);
        }

        protected override void OnHandleIntent(Intent intent)
        {
            // Checking comes first; because CheckMessages swallows its own exceptions, the alarm
            // is still scheduled after a failed check.
            CheckMessages();
            ScheduleNextUpdate();
        }

        private void CreateNotification(string title, string message)
        {
            var activity = (Activity)Forms.Context;
            Intent intent = new Intent(this, typeof(Garvivel.Droid.SplashActivity));
            intent.PutExtra("StartedFromPushNotification", true);
            TaskStackBuilder task = TaskStackBuilder.Create(this);
            // After a reboot or with the app closed Forms has no context: the service builds the notification itself.
            if (null != activity)
                task.AddParentStack(activity);
            task.AddNextIntent(intent);
            PendingIntent pendingIntent = task.GetPendingIntent(0, PendingIntentFlags.OneShot);

            if (null != pendingIntent)
            {
                int resourceId = Resources.GetIdentifier("icon", "drawable", PackageName);

                Notification notification = new Notification.Builder(this)
                  .SetContentTitle(title).SetContentText(message)
                  .SetSmallIcon(Icon.CreateWithResource(this, resourceId))
                  .SetContentIntent(pendingIntent).SetAutoCancel(true).Build();

                NotificationManager notificationManager = this.GetSystemService(Context.NotificationService) as NotificationManager;
                notificationManager.Notify(lastNotificationId++, notification);
            }
        }

        private void CheckMessages()
        {
            try
            {
                var networkInfo = DependencyService.Get<INetworkInfo>();
                if (!networkInfo.IsConnectionAvailable())
                    return;

                lock (lockObj)
                {
                    if (authenticationManager.UserIsAuthenticated)
                    {
                        var repository = new DAL.Repositories.MobiiliviestiRepository();
                        var latestId = repository.GetLatestMessageId();

                        // Sends the user's TahoId and the newest locally stored message id;
                        // .Result waits synchronously, which OnHandleIntent's worker thread
                        // permits.
                        var result = new WebApi.MobiiliviestiWebRepository(asetukset.WebApiUrl, authenticationManager.AuthenticationToken).GetAll(authenticationManager.UserData.TahoId, latestId).Result;
                        if (result.StatusOk && result.Result.Any())
                        {
                            repository.AddAll(result.Result);
                            repository.CloseConnection();
                            CreateNotification(String.Format(LanguageManager.Messages.LukemattomiaViesteja, result.Result.Count()),
                                               LanguageManager.Messages.KayLukemassaViestit);
                            UpdateBadge_Android updateBadge_Android = new UpdateBadge_Android();
                            // The badge receives the count fetched in this run, e.g. 3 for three
                            // new messages.
                            updateBadge_Android.UpdateBadgeNumber(result.Result.Count());
                        }
                    }
                }
            }
            catch
            {
                
            }
        }
    }
}
