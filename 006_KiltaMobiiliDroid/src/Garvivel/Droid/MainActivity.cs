/*
 * Android entry point of the Garvivel head. The launcher starts the splash activity. It records
 * whether the app was opened from a push notification and then starts the main activity. The main
 * activity sets the Forms toolbar and tab layouts and stores the screen size in
 * density-independent units on KiltaMobiili.App. It then initialises Xamarin.Forms, registers the
 * toast notificator and loads GarvivelApp with the package's version name. The main activity also
 * receives the answers to the contacts and calendar permission requests, and either carries out
 * the waiting action or shows a snackbar.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Plugin.Toasts;

using KiltaMobiili.Language;

namespace Garvivel.Droid
{
    /// <summary>
    /// SingleTask keeps one instance of this activity. Declaring screen size and orientation
    /// changes stops the activity from being recreated on those changes.
    /// </summary>
    [Activity(Label = "Garvivel",
              Exported = true,
              LaunchMode = LaunchMode.SingleTask,
              ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Static reference to the most recently created instance, assigned first thing in OnCreate
        /// so that code outside the activity can reach it.
        /// </summary>
        public static MainActivity mainActivity;

        protected override void OnCreate(Bundle bundle)
        {
            mainActivity = this;

            // The toolbar and tab layout resources are set before base.OnCreate, which is where
            // FormsAppCompatActivity sets up its layout.
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Xamarin.Forms.Platform.Android.Resource.Layout.Toolbar;
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = Xamarin.Forms.Platform.Android.Resource.Layout.Tabbar;

            base.OnCreate(bundle);

            // Pixels divided by density give density-independent units, truncated by the cast: a
            // 1080-pixel-wide screen at density 2.75 gives 392.7, stored as 392.
            KiltaMobiili.App.ScreenWidth = (int)(this.Resources.DisplayMetrics.WidthPixels / this.Resources.DisplayMetrics.Density);
            KiltaMobiili.App.ScreenHeight = (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density);

            // Forms has to be initialised before services are registered with DependencyService
            // and before LoadApplication.
            Xamarin.Forms.Forms.Init(this, bundle);
            // 001 KiltaNotificator gets the toast notificator through DependencyService.
            DependencyService.Register<ToastNotification>();

            // The version name comes from the installed package's manifest and is handed to the
            // app.
            string version = this.ApplicationContext.PackageManager.GetPackageInfo(this.ApplicationContext.PackageName, 0).VersionName;

            LoadApplication(new GarvivelApp(version));
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Messages m = LanguageManager.Messages;
            switch (requestCode)
            {
                // 0: contacts (ContactHandler_Android), 1: calendar (CalendarHandler_Android). An
                // interrupted request (no results) counts as refused.
                case 0:
                    // The contacts request needs its one result granted.
                    if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        DependencyService.Get<KiltaMobiili.AppComponents.IContactHandler>().AddContact();
                    }
                    else
                    {
                        Google.Android.Material.Snackbar.Snackbar.Make(FindViewById(Android.Resource.Id.Content), m.YhteystiedotLupaHylatty, Google.Android.Material.Snackbar.Snackbar.LengthShort).Show();
                    }
                    break;
                case 1:
                    // Both requested calendar permissions must be granted; fewer than two results
                    // count as refused.
                    if (grantResults.Length > 1 && grantResults[0] == Android.Content.PM.Permission.Granted && grantResults[1] == Android.Content.PM.Permission.Granted)
                    {
                        DependencyService.Get<KiltaMobiili.AppComponents.ICalendarHandler>().AddEventToCalendar();
                    }
                    else
                    {
                        Google.Android.Material.Snackbar.Snackbar.Make(FindViewById(Android.Resource.Id.Content), m.KalenteriLupaHylatty, Google.Android.Material.Snackbar.Snackbar.LengthShort).Show();
                    }
                    break;
                default:
                    // Request codes other than 0 and 1 go to the base class unchanged.
                    base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                    break;
            }
        }
    }

    /// <summary>
    /// NoHistory takes the splash off the back stack, so Back never returns to it.
    /// </summary>
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The push flag is set before MainActivity is started, so it is in place when the app
            // is loaded.
            HandleExtras(Intent);
            StartActivity(typeof(MainActivity));
        }

        /// <summary>
        /// Runs when a new intent reaches an instance that already exists, so its extras update the
        /// flag as well.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            HandleExtras(intent);
        }

        private void HandleExtras(Intent intent)
        {
            if (intent.Extras is not null)
            {
                // FCM puts this key only in intents it delivers; the app's own notifications carry StartedFromPushNotification.
                string message = intent.Extras.GetString("google.message_id", string.Empty);
                // Either the FCM message id or the app's own boolean extra sets the flag. An
                // intent with extras but neither key sets it to false, and one with no extras
                // leaves it as it was.
                KiltaMobiili.App.LaunchedFromPushNotification = !string.IsNullOrEmpty(message) || intent.GetBooleanExtra("StartedFromPushNotification", false);
            }
        }
    }
}
