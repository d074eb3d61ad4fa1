using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls {
   public class EmailLink : ActionLink {
      public EmailLink () {
         LinkClicked += EmailLink_LinkClicked;
      }

      public static readonly BindableProperty EmailAddressProperty = BindableProperty.Create ("EmailAddress",
         typeof(string), typeof (EmailLink));

      /// <summary>
      /// Falls back to the link's Text when no address has been set.
      /// </summary>
      public string EmailAddress {
         get {
            return (string) GetValue (EmailAddressProperty) ?? Text;
         }
         set {
            SetValue (EmailAddressProperty, value);
         }
      }

      private void EmailLink_LinkClicked (object sender, EventArgs e) {
         var address = ( (EmailLink) sender ).EmailAddress;

         //If email address comes with a Name, Name is removed and just the actual email is used.
         if ( address.Contains (" ") ) {
            // Keeps only the text after the last space, so "First Last addr" gives "addr".
            address = address.Substring (address.LastIndexOf (" ") + 1);
         }

         // The mailto: URI hands the address to the platform mail app.
         Launcher.OpenAsync (new Uri ("mailto:" + address));
      }
   }
}
