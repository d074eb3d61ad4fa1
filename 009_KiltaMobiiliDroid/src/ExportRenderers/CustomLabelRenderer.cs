using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Android.Content;
using Xamarin.Forms;
using KiltaMobiili.CustomControls;

//This FontFileRenderer uses TextView to create a native Android UI component
[assembly: ExportRenderer(typeof(CustomLabel), typeof(KiltaMobiili.Droid.ExportRenderers.CustomLabelRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    //Custom Label class for changing font name
    public class CustomLabelRenderer : LabelRenderer
    {
        public CustomLabelRenderer(Context context) : base(context)
        {
        }

        //Use the following editing method to implement a customLabel native label
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            var label = Element as CustomLabel;

            // Plain Labels routed to this renderer are left unchanged.
            if (label != null)
            {
                // JustificationMode only exists on API 26 (Android O) and later; older devices
                // keep the default alignment.
                if (label.JustifyText && Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
                {
                    Control.JustificationMode = Android.Text.JustificationMode.InterWord;
                }
            }
        }
    }
}
