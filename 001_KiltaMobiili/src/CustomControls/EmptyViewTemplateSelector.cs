/*
 * Picks the loading, empty or error data template from an EmptyViewTemplateState value.
 */
using System;
using KiltaMobiili.BLL;
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls {
   public class EmptyViewTemplateSelector : DataTemplateSelector {
      public DataTemplate LoadingTemplate {
         get; set;
      }

      public DataTemplate EmptyTemplate {
         get; set;
      }

      public DataTemplate ErrorTemplate {
         get; set;
      }

      protected override DataTemplate OnSelectTemplate (object item, BindableObject container) {
         // The item is matched through its ToString text, so an enum value and the string
         // "Loading" both return LoadingTemplate. An unknown name makes Enum.Parse throw, and a
         // numeric string that names no member reaches the default case.
         switch ( (EmptyViewTemplateState) Enum.Parse (typeof (EmptyViewTemplateState), item.ToString ()) ) {
            case EmptyViewTemplateState.Error:
               return ErrorTemplate;
            case EmptyViewTemplateState.Empty:
               return EmptyTemplate;
            case EmptyViewTemplateState.Loading:
               return LoadingTemplate;
            default:
               throw new ArgumentOutOfRangeException ();
         }
      }
   }
}
