/*
 * Entry that adds BorderColor and BorderWidth as bindable properties, settable from XAML or
 * through bindings. The class only stores the values and draws nothing with them.
 */
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls {
   public class CustomEntry : Entry {
      public Color BorderColor {
         get {
            return (Color) GetValue (BorderColorProperty);
         }
         set {
            SetValue (BorderColorProperty, value);
         }
      }

      public int BorderWidth {
         get {
            return (int) GetValue (BorderWidthProperty);
         }
         set {
            SetValue (BorderWidthProperty, value);
         }
      }

      public static BindableProperty BorderColorProperty = BindableProperty.Create ("BorderColor", typeof(Color),
         typeof (CustomEntry), null);

      public static BindableProperty BorderWidthProperty = BindableProperty.Create ("BorderWidth", typeof(int),
         typeof (CustomEntry), null);
   }
}
