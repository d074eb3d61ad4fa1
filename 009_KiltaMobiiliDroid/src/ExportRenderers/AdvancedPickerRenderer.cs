/*
 * Draws an AdvancedPicker as the native picker, with its text color and a rectangular border of
 * the element's width and color. The text color is reapplied whenever that property changes. The
 * border is set only when an element is attached, so later border changes do not show.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using KiltaMobiili.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AdvancedPicker), typeof(KiltaMobiili.Droid.ExportRenderers.AdvancedPickerRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    public class AdvancedPickerRenderer : PickerRenderer
    {
        public AdvancedPickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            // Element is null while the renderer is being detached, so setup runs only for an
            // attached element.
            var picker = (AdvancedPicker)Element;
            if (picker != null)
            {
                SetPickerUi(picker);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Skips updates while there is no native control to change.
            if (Control == null) return;

            var element = (AdvancedPicker)Element;

            if (e.PropertyName == AdvancedPicker.TextColorProperty.PropertyName)
            {
                Control.SetTextColor(element.TextColor.ToAndroid());
            }
        }

        void SetPickerUi(AdvancedPicker picker)
        {
            Control.SetTextColor(picker.TextColor.ToAndroid());

            var gradientDrawable = new GradientDrawable();
            gradientDrawable.SetShape(ShapeType.Rectangle);
            // SetStroke takes the width in pixels, so a BorderWidth of 2 draws 2 px whatever the
            // screen density.
            gradientDrawable.SetStroke(picker.BorderWidth, picker.BorderColor.ToAndroid());
            Control.SetBackground(gradientDrawable);
        }
    }
}
