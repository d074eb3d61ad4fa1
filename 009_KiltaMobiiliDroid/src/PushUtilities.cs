using Android.Content;
using Android.Gms.Common;

namespace KiltaMobiili.Droid
{
    /// <summary>
    /// Provides methods to check Google Play Services.
    /// </summary>
    public class PushUtilities
    {
        /// <summary>
        /// Checks if device has Play Services installed.
        /// </summary>
        public static bool IsPlayServicesAvailable(Context context)
        {
            // Check that Google Play services is available
            var resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(context);
            // Starts true and is cleared only when the status is anything other than Success, so
            // any non-success code makes the method return false.
            var result = true;

            if (resultCode != ConnectionResult.Success)
            {
                // The result of this call is not used, so a resolvable error still returns false
                // here.
                GoogleApiAvailability.Instance.IsUserResolvableError(resultCode);
                result = false;;
            }

            return result;
        }
    }
}
