using KiltaMobiili.CustomControls;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.OS;
using Android.Runtime;

// This FontFileRenderer uses EditText to create a native Android UI component
[assembly: ExportRenderer(typeof(CustomEntry), typeof(KiltaMobiili.Droid.ExportRenderers.CustomEntryRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{
    public class CustomEntryRenderer : EntryRenderer
    {
        public CustomEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                var element = (CustomEntry)Element;
                var gradientDrawable = new Android.Graphics.Drawables.GradientDrawable();
                gradientDrawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
                gradientDrawable.SetStroke(element.BorderWidth, element.BorderColor.ToAndroid());
                Control.SetBackground(gradientDrawable);

                // Only numeric entries get a restricted input type; the other keyboards keep their
                // defaults.
                if (element.Keyboard == Keyboard.Numeric)
                {
                   // The manufacturer check ignores case, so "samsung" and "SAMSUNG" both match.
                   if (Build.Manufacturer.Equals("Samsung", System.StringComparison.CurrentCultureIgnoreCase))
                   {
                       // On Samsung devices the input type asks for the number keyboard with a
                       // decimal flag instead of a key listener.
                       Control.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                   } else
                   {
                        // Only numbers, ',' and '.' are allowed. This just triggers the numeric keyboard. this does not protect from pasting illegal chars, restriction is
                        // made at app level and str to double parsing errors are catched
                        Control.KeyListener = DigitsKeyListener.GetInstance("1234567890,.");
                   }
                }
            }
        }
    }
}
