/*
 * Tells whether the device is secured by a PIN, pattern or password; below API 23 it always
 * answers true, because IsDeviceSecure needs API 23.
 */
using Android.App;
using Android.OS;
using KiltaMobiili.AppComponents;

[assembly: Xamarin.Forms.Dependency(typeof(KiltaMobiili.Droid.DependencyServices.LockCodeStatus_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class LockCodeStatus_Android : ILockCodeStatus
    {
        public bool IsLockCodeSet()
        {
            return Build.VERSION.SdkInt < BuildVersionCodes.M ||
              ((KeyguardManager)Application.Context.GetSystemService("keyguard")).IsDeviceSecure;
        }
    }
}
