/*
 * Gives CustomDatePicker controls on Android a custom text color and a rectangular stroked border.
 * The text color is set when the element is attached and again whenever TextColor changes. The
 * border drawable is built only in OnElementChanged from BorderWidth and BorderColor, so later
 * changes to those two are not redrawn.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using KiltaMobiili.CustomControls;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CustomDatePicker), typeof(KiltaMobiili.Droid.ExportRenderers.CustomDatePickerRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    public class CustomDatePickerRenderer : DatePickerRenderer
    {
        public CustomDatePickerRenderer(Context context) : base(context) { }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.DatePicker> e)
        {
            base.OnElementChanged(e);
            var view = this.Element as CustomDatePicker;
            if (Control != null && view != null)
            {
                this.Control.SetTextColor(view.TextColor.ToAndroid());
            }

            var newElement = e.NewElement;

            // NewElement is null when the renderer is being detached, and the border is skipped
            // then.
            if (newElement != null)
            {
                GradientDrawable gd = new GradientDrawable();
                gd.SetShape(ShapeType.Rectangle);
                gd.SetStroke(view.BorderWidth, view.BorderColor.ToAndroid());
                // Replacing the background drops the control's default one; the stroke width is
                // given in pixels.
                this.Control.SetBackground(gd);
            }
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control == null)
            {
                return;
            }
            var customDatePicker = (CustomDatePicker)Element;
            if (e.PropertyName == CustomDatePicker.TextColorProperty.PropertyName)
            {
                Control.SetTextColor(customDatePicker.TextColor.ToAndroid());
            }
        }
    }
}
