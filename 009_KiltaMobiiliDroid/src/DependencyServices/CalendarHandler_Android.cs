/*
 * Provides the Android calendar step behind ICalendarHandler, registered with the Xamarin.Forms
 * dependency service. AskPermission stores the caller's action in a static field. It runs that
 * action at once when the platform predates runtime permissions (below API 23) or both calendar
 * permissions are already held. Otherwise it requests both permissions with request code 1, first
 * showing a snackbar with the rationale text when Android says one is due. Nothing here reacts to
 * the request's result, so the stored action only runs on a later AddEventToCalendar call.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Google.Android.Material.Snackbar;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Droid.DependencyServices;
using KiltaMobiili.Language;
using Xamarin.Forms;

[assembly: Dependency(typeof(CalendarHandler_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class CalendarHandler_Android : ICalendarHandler
    {
        /// <summary>
        /// Static, so it is shared by every instance and each AskPermission call replaces the
        /// previous action.
        /// </summary>
        public static Action AddEventToCalendarDel;

        readonly Messages msgs = LanguageManager.Messages;

        readonly Activity activity = (Activity)Forms.Context;
        readonly string[] PermissionsCalendar =
        {
            Android.Manifest.Permission.WriteCalendar,
            Android.Manifest.Permission.ReadCalendar
        };

        public async Task AskPermission(Action addEventToCalendar)
        {
            AddEventToCalendarDel = addEventToCalendar;
            await TryGetPermissionAsync();
        }

        public void AddEventToCalendar()
        {
            AddEventToCalendarDel?.Invoke();
        }

        async Task TryGetPermissionAsync()
        {
            try
            {
                if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                {
                    AddEventToCalendar();
                    return;
                }
                await GetPermissionAsync();
            }
            catch (Exception) { }
        }


        async Task GetPermissionAsync()
        {
            // Both read and write must be granted to skip the request; if only one is held, both
            // are requested again.
            if (ContextCompat.CheckSelfPermission(activity, PermissionsCalendar[0]) == global::Android.Content.PM.Permission.Granted
                && ContextCompat.CheckSelfPermission(activity, PermissionsCalendar[1]) == global::Android.Content.PM.Permission.Granted)
            {
                AddEventToCalendar();
                return;
            }

            try
            {
                if (ActivityCompat.ShouldShowRequestPermissionRationale(activity, PermissionsCalendar[0])
                    || ActivityCompat.ShouldShowRequestPermissionRationale(activity, PermissionsCalendar[1]))
                {
                    Snackbar.Make(activity.FindViewById(Android.Resource.Id.Content), msgs.KalenteriLupaRationale,
                        Snackbar.LengthIndefinite).SetAction("OK", v => ActivityCompat.RequestPermissions(activity,
                        PermissionsCalendar, 1)).Show();
                    return;
                }
            }
            catch (Exception) { }
            ActivityCompat.RequestPermissions(activity, PermissionsCalendar, 1);
        }
    }
}
