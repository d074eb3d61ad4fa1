/*
 * Replaces the renderer for every Xamarin.Forms Button so that a disabled button shows its text
 * and background colors at 40% of their alpha. The full colors come back when it is enabled again.
 * Colors are applied when the native control is created and on each IsEnabled change.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using KiltaMobiili.Droid.ExportRenderers;

[assembly:ExportRenderer(typeof(Button), typeof(CustomButtonRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    public class CustomButtonRenderer:ButtonRenderer
    {
        public CustomButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            if(Control != null)
            {
                SetColors();
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == "IsEnabled"){
                SetColors();
            }
        }

        private void SetColors() {
            // MultiplyAlpha scales the alpha: an opaque color (1.0) becomes 0.4, and one already
            // at 0.5 becomes 0.2.
            Control.SetTextColor(Element.IsEnabled ? Element.TextColor.ToAndroid() : Element.TextColor.MultiplyAlpha(0.4).ToAndroid());
            Control.SetBackgroundColor(Element.IsEnabled ? this.Element.BackgroundColor.ToAndroid() : this.Element.BackgroundColor.MultiplyAlpha(0.4).ToAndroid());
        }
    }
}
