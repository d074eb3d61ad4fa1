/*
 * Tells shared code whether the device is secured with a PIN, pattern or password, using
 * KeyguardManager.IsDeviceSecure.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Droid.DependencyServices;
using Xamarin.Forms;

[assembly: Dependency(typeof(LockCodeStatus_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class LockCodeStatus_Android : ILockCodeStatus
    {
        public bool IsLockCodeSet()
        {
            // IsDeviceSecure needs API 23, so older devices are reported as secured without any
            // check.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                KeyguardManager keyguardManager = (KeyguardManager)global::Android.App.Application.Context.GetSystemService("keyguard");
                return keyguardManager.IsDeviceSecure;
            }
            return true;
        }
    }
}
