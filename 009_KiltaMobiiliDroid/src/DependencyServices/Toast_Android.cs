/*
 * Shows shared-code messages as Android toasts on the Forms context. LongAlert and ShortAlert
 * differ only in how long the toast stays on screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Droid.DependencyServices;
using Xamarin.Forms;

[assembly: Dependency(typeof(Toast_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class Toast_Android : IMessage
    {
        public void LongAlert(string message)
        {
            Toast.MakeText(Forms.Context, message, ToastLength.Long).Show();
        }

        public void ShortAlert(string message)
        {
            Toast.MakeText(Forms.Context, message, ToastLength.Short).Show();
        }
    }
}
