/*
 * When clicked, this link strips dashes and spaces from its number and opens it as a tel: URI.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls {
   public class PhoneNumberLink : ActionLink {
      public PhoneNumberLink () {
         LinkClicked += PhoneNumberLink_LinkClicked;
      }

      public static readonly BindableProperty PhoneNumberProperty = BindableProperty.Create ("PhoneNumber",
         typeof(string), typeof (PhoneNumberLink), string.Empty);

      public string PhoneNumber {
         get {
            // The default is string.Empty, not null, so Text is used only when PhoneNumber has
            // been set to null.
            return (string) GetValue (PhoneNumberProperty) ?? Text;
         }
         set {
            SetValue (PhoneNumberProperty, value);
         }
      }

      private void PhoneNumberLink_LinkClicked (object sender, EventArgs e) {
         Launcher.OpenAsync (new Uri ("tel:" + FormatNumber ( ( (PhoneNumberLink) sender ).PhoneNumber )));
      }

      private string FormatNumber (string number) {
         // For example, "012-345 678" becomes "012345678".
         return number.Replace ("-", string.Empty).Replace (" ", string.Empty);
      }
   }
}
