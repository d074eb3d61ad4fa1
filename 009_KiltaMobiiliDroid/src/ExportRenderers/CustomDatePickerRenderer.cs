/*
 * Renders a CustomDatePicker as the native date field, with the element's text color and a
 * rectangular border of its width and color. Later text color changes are reapplied; border width
 * and color are read only when an element is attached.
 */
using KiltaMobiili.CustomControls;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomDatePicker), typeof(KiltaMobiili.Droid.ExportRenderers.CustomDatePickerRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    public class CustomDatePickerRenderer : DatePickerRenderer
    {
        public CustomDatePickerRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.DatePicker> e)
        {
            base.OnElementChanged(e);

            var element = Element as CustomDatePicker;
            // The text color is set only when both the native control and a CustomDatePicker
            // element exist.
            if (Control != null && element != null)
            {
                Control.SetTextColor(element.TextColor.ToAndroid());
            }

            // This step uses element and Control without the checks above, so it expects the new
            // element to be a CustomDatePicker and the native control to exist.
            if (e.NewElement != null)
            {
                var gradientDrawable = new GradientDrawable();
                gradientDrawable.SetShape(ShapeType.Rectangle);
                // The stroke width is in pixels, so a BorderWidth of 1 draws a 1 px line on any
                // screen.
                gradientDrawable.SetStroke(element.BorderWidth, element.BorderColor.ToAndroid());
                Control.SetBackground(gradientDrawable);
            }

        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Property changes are ignored while there is no native control to update.
            if (Control == null)
            {
                return;
            }

            var picker = (CustomDatePicker)Element;
            if (e.PropertyName == CustomDatePicker.TextColorProperty.PropertyName)
            {
                Control.SetTextColor(picker.TextColor.ToAndroid());
            }
        }
    }
}
