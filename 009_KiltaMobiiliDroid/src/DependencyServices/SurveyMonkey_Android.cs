/*
 * Registers the Android ISurveyMonkey implementation. Its Launch has an empty body, so no survey
 * opens and the completion callback is never invoked.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Droid.DependencyServices;
using Xamarin.Forms;

[assembly: Dependency(typeof(SurveyMonkey_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class SurveyMonkey_Android : ISurveyMonkey
    {
        public void Launch(SurveyModel model, Action<bool> completion, int? tahodId)
        {
        }
    }
}
