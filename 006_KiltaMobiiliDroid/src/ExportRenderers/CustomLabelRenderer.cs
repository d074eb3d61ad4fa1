/*
 * Lets a CustomLabel justify its text on Android: when JustifyText is set at attach time, words
 * are spread to fill each full line.
 */
using KiltaMobiili.CustomControls;
using Xamarin.Forms.Platform.Android;
using Android.Text;
using Android.Content;
using Android.Views.Accessibility;
using Android.Widget;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CustomLabel), typeof(KiltaMobiili.Droid.ExportRenderers.CustomLabelRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    public class CustomLabelRenderer : LabelRenderer
    {
        public CustomLabelRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            base.OnElementChanged(e);
            var view = this.Element as CustomLabel;
            // JustificationMode exists only from Android 8.0 (API 26), so on older devices the
            // label keeps its normal alignment.
            if (view != null && view.JustifyText && Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
            {
                Control.JustificationMode = JustificationMode.InterWord;
            }
        }
    }
}
