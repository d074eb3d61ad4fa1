using KiltaMobiili.CustomControls;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

//This FontFileRenderer uses EditText to create a native Android UI component
[assembly: ExportRenderer(typeof(CustomEditor), typeof(KiltaMobiili.Droid.ExportRenderers.CustomEditorRenderer))]
namespace KiltaMobiili.Droid.ExportRenderers
{

    /// <summary>
    /// Gives CustomEditor a rectangular border drawn from its BorderWidth and BorderColor.
    /// </summary>
    public class CustomEditorRenderer : EditorRenderer
    {
        public CustomEditorRenderer(Context context) : base(context)
        {
        }

        //Use the following editing method to implement a custom native editor
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                // The cast assumes this renderer is only attached to CustomEditor, as the
                // ExportRenderer attribute registers it.
                var element = (CustomEditor)Element;
                var gradientDrawable = new Android.Graphics.Drawables.GradientDrawable();
                gradientDrawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
                gradientDrawable.SetStroke(element.BorderWidth, element.BorderColor.ToAndroid());
                // Replacing the background also removes the platform's default underline.
                Control.SetBackground(gradientDrawable);
            }
        }
    }
}
