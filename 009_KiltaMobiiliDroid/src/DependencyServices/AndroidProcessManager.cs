/*
 * Registers an Android process manager with the Xamarin.Forms dependency service; CloseApp
 * finishes the current activity and all activities below it in its task that share its affinity.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.Droid.DependencyServices;
using Xamarin.Forms;
using Android.App;

[assembly: Dependency(typeof(AndroidProcessManager))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class AndroidProcessManager : IProcessManager
    {
        public void CloseApp()
        {
            var activity = (Activity)Forms.Context;
            activity.FinishAffinity();
        }
    }
}
