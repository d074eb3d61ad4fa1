/*
 * Label with one extra bindable flag, JustifyText, which is false unless set and flows one way
 * from a binding source to the label.
 */
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls {
   public class CustomLabel : Label {
      public bool JustifyText {
         get {
            return ( (bool) GetValue (JustifyTextProperty) );
         }
         set {
            SetValue (JustifyTextProperty, value);
         }
      }

      public static readonly BindableProperty JustifyTextProperty = BindableProperty.Create ("JustifyText",
         typeof(bool), typeof (CustomLabel), false, BindingMode.OneWay);
   }
}
