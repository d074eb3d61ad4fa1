/*
 * DatePicker whose text colour and border settings are stored as bindable properties, so they can
 * be set from XAML or through data bindings. The class only holds these values and draws nothing
 * with them itself.
 */
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls {
   public class CustomDatePicker : DatePicker {
      public Color TextColor {
         get {
            return (Color) GetValue (TextColorProperty);
         }
         set {
            SetValue (TextColorProperty, value);
         }
      }

      public bool HasBorder {
         get {
            return ( (bool) GetValue (HasBorderProperty) );
         }
         set {
            SetValue (HasBorderProperty, value);
         }
      }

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

      /// <summary>
      /// Reads Color.Default until a colour is set.
      /// </summary>
      public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create ("TextColor", typeof(Color), typeof (CustomDatePicker), Color.Default);

      /// <summary>
      /// HasBorder reads true until it is set otherwise.
      /// </summary>
      public static readonly BindableProperty HasBorderProperty = BindableProperty.Create ("HasBorder", typeof(bool),
         typeof (CustomDatePicker), true);

      public static BindableProperty BorderColorProperty = BindableProperty.Create
      ("BorderColor", typeof(Color), typeof (CustomDatePicker), null);

      public static BindableProperty BorderWidthProperty = BindableProperty.Create ("BorderWidth", typeof(int),
         typeof (CustomDatePicker), null);
   }
}
