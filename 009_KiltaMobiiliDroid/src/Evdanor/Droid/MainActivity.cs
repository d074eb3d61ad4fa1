/*
 * Hosts the Xamarin.Forms app on Android. A launcher splash activity reads the launch intent's
 * extras to set a push-notification flag, then starts the main activity. The main activity stores
 * itself in a static field, records the screen size in density-independent units, initializes
 * Forms, registers the toast service and loads the app with the package version name. It also
 * turns every activity result into a true or false call to a caller-supplied callback, and turns
 * permission results for request codes 0 and 1 into contact or calendar actions or a refusal
 * snackbar.
 */
using System.Text;
using System;
using System.Net.Http;
using System.Net.Http.Headers;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Media;

using AndroidX.Core.App;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Google.Android.Material.Snackbar;

using KiltaMobiili.Language;

namespace Evdanor.Droid
{
    /// <summary>
    /// SingleTask reuses one instance on relaunch. Declaring screen size and orientation changes
    /// keeps the activity from being recreated on rotation, so the Forms app survives.
    /// </summary>
    [Activity(Label = "Evdanor",
              Exported = true,
              LaunchMode = LaunchMode.SingleTask,
              ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Set on every OnCreate, so a newer instance replaces an older one. The permission handler
        /// uses it to find the content view for snackbars.
        /// </summary>
        public static MainActivity mainActivity;
        public KiltaMobiili.AppComponents.SurveyModel model;
        /// <summary>
        /// Called for every activity result, whatever the request code, so code that starts an
        /// activity for a result sets it first.
        /// </summary>
        public System.Action<bool> completion;

        protected override void OnCreate(Bundle bundle)
        {
            mainActivity = this;

            // These layout resources are set before base.OnCreate because Forms reads them while
            // the activity is set up.
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Xamarin.Forms.Platform.Android.Resource.Layout.Toolbar;
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = Xamarin.Forms.Platform.Android.Resource.Layout.Tabbar;

            base.OnCreate(bundle);

            // Pixels divided by density give dp, truncated by the cast. For example, 1080 px at
            // density 2.625 gives 411.43, stored as 411.
            KiltaMobiili.App.ScreenWidth = (int)(this.Resources.DisplayMetrics.WidthPixels / this.Resources.DisplayMetrics.Density);
            KiltaMobiili.App.ScreenHeight = (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density);


            // Init runs before the service registration and LoadApplication, which both depend on
            // an initialized Forms.
            Xamarin.Forms.Forms.Init(this, bundle);
            Xamarin.Forms.DependencyService.Register<Plugin.Toasts.ToastNotification>();

            string version = GetVersion();

            LoadApplication(new EvdanorApp(version));
        }

        private string GetVersion()
        {
            // Flags value 0 asks for basic package info only. VersionName is the user-visible
            // version string.
            return this.ApplicationContext.PackageManager.GetPackageInfo(this.ApplicationContext.PackageName, 0).VersionName;
        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent intent)
        {
            base.OnActivityResult(requestCode, resultCode, intent);
            // Only Ok counts as success. Canceled, or any other code, reports false.
            if (resultCode == Android.App.Result.Ok)
            {
                try
                {
                    string s = intent.GetStringExtra("smRespondent");
                    
                }
                catch (Exception ex)
                {
                    
                }

                this.completion(true);
            }
            else
            {
                this.completion(false);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Messages m = LanguageManager.Messages;
            switch (requestCode)
            {
                // Request code 0 is the contacts request, and only the first grant result decides
                // it; an interrupted request (no results) counts as refused.
                case 0:
                    if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        Xamarin.Forms.DependencyService.Get<KiltaMobiili.AppComponents.IContactHandler>().AddContact();
                    }
                    else
                    {
                        var alertDialog = Google.Android.Material.Snackbar.Snackbar.Make(MainActivity.mainActivity.FindViewById(Android.Resource.Id.Content), m.YhteystiedotLupaHylatty, Google.Android.Material.Snackbar.Snackbar.LengthShort);
                        alertDialog.Show();
                    }
                    break;
                // Request code 1 needs both of its results granted, checked by position. For
                // example, [Granted, Denied] or a single result shows the refusal snackbar.
                case 1:
                    if (grantResults.Length > 1 && grantResults[0] == Android.Content.PM.Permission.Granted && grantResults[1] == Android.Content.PM.Permission.Granted)
                    {
                        Xamarin.Forms.DependencyService.Get<KiltaMobiili.AppComponents.ICalendarHandler>().AddEventToCalendar();
                    }
                    else
                    {
                        var alertDialog = Google.Android.Material.Snackbar.Snackbar.Make(MainActivity.mainActivity.FindViewById(Android.Resource.Id.Content), m.KalenteriLupaHylatty, Google.Android.Material.Snackbar.Snackbar.LengthShort);
                        alertDialog.Show();
                    }
                    break;
                // Any other request code goes to the base class unchanged.
                default:
                    base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                    break;
            }
        }
    }

    /// <summary>
    /// NoHistory drops the splash from the back stack, so pressing Back in the main activity does
    /// not return here.
    /// </summary>
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            HandleExtras(Intent);
            StartActivity(typeof(MainActivity));
        }

        /// <summary>
        /// A redelivered intent only updates the flag and does not start MainActivity again.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            HandleExtras(intent);
        }

        private void HandleExtras(Intent intent)
        {
            // With no extras, the push flag keeps whatever value it already had.
            if (intent.Extras is not null)
            {
                string message;
                foreach (string key in intent.Extras.KeySet())
                {
                    var value = intent.Extras.GetString(key);
                }

                // FCM puts this key only in intents it delivers, and the app's own notifications
                // carry StartedFromPushNotification. The defaults make the flag false for normal launches.
                message = intent.Extras.GetString("google.message_id", string.Empty);
                KiltaMobiili.App.LaunchedFromPushNotification = !string.IsNullOrEmpty(message) || intent.GetBooleanExtra("StartedFromPushNotification", false);
            }
        }
    }
}
