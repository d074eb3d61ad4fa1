/*
 * Draws AdvancedPicker controls on Android with a custom text color and a rectangular border.
 * OnElementChanged applies the full look once through SetPickerUi. OnElementPropertyChanged
 * afterwards mirrors only TextColor changes, so border width and color are read just when the
 * element is attached.
 */
using Android.Content;
using Android.Graphics.Drawables;
using KiltaMobiili.CustomControls;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(AdvancedPicker), typeof(KiltaMobiili.Droid.ExportRenderers.AdvancedPickerRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    public class AdvancedPickerRenderer : PickerRenderer
    {
        public AdvancedPickerRenderer(Context context) : base(context) { }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);
            var entry = (AdvancedPicker)Element;
            // Element is null when the renderer is being detached, and styling is skipped then.
            if (entry != null)
            {
                SetPickerUi(entry);
            }
        }
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control == null)
            {
                return;
            }
            var customPicker = (AdvancedPicker)Element;
            if (e.PropertyName == AdvancedPicker.TextColorProperty.PropertyName)
            {
                Control.SetTextColor(customPicker.TextColor.ToAndroid());
            }
        }
        private void SetPickerUi(AdvancedPicker picker)
        {
            Control.SetTextColor(picker.TextColor.ToAndroid());
            GradientDrawable gd = new GradientDrawable();
            gd.SetShape(ShapeType.Rectangle);
            gd.SetStroke(picker.BorderWidth, picker.BorderColor.ToAndroid());
            // The new drawable replaces the control's default background; SetStroke takes the
            // border width in pixels.
            Control.SetBackground(gd);
        }
    }
}
