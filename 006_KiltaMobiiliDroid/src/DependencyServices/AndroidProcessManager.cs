/*
 * Closes the app for shared code through the Xamarin.Forms dependency service by calling
 * FinishAffinity on the current Forms context, which must be an Activity.
 */
using Android.Content;
using Android.Hardware;
using Android.Media;
using Android.OS;
using KiltaMobiili.AppComponents;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(KiltaMobiili.Droid.DependencyServices.AndroidProcessManager))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class AndroidProcessManager : IProcessManager
    {
        public void CloseApp() => ((Android.App.Activity)Forms.Context).FinishAffinity();
    }
}
