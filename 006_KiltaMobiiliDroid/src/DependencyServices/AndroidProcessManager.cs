using Android.Content;
using Android.Hardware;
using Android.Media;
using Android.OS;
using KiltaMobiili.AppComponents;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Xamarin.Forms;

namespace KiltaMobiili.Droid.DependencyServices
{
    public class AndroidProcessManager : IProcessManager
    {
        public void CloseApp() => ((Android.App.Activity)Forms.Context).FinishAffinity();
    }
}
