/*
 * Editor that adds BorderColor and BorderWidth as bindable properties, so both can be set from
 * XAML or bound to a view model. The class only stores the values and does no drawing with them
 * itself.
 */
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls
{
    public class CustomEditor : Editor
    {
        public Color BorderColor
        {
            get
            {
                return (Color)GetValue(BorderColorProperty);
            }
            set
            {
                SetValue(BorderColorProperty, value);
            }
        }

        public int BorderWidth
        {
            get
            {
                return (int)GetValue(BorderWidthProperty);
            }
            set
            {
                SetValue(BorderWidthProperty, value);
            }
        }

        public static BindableProperty BorderColorProperty = BindableProperty.Create
           ("BorderColor", typeof(Color), typeof(CustomEditor), null);

        public static BindableProperty BorderWidthProperty = BindableProperty.Create
            ("BorderWidth", typeof(int), typeof(CustomEditor), null);
    }
}
