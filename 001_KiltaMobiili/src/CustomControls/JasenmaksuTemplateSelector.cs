/*
 * Gives items whose Jasenmaksu.Tyyppi is Maksuvapautus the MaksuvapautusTemplate, and every other
 * type the JasenmaksuTemplate. Each item must be a JasenmaksuViewModel, or the cast throws.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels.Jasenmaksut;
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls {
   public class JasenmaksuTemplateSelector : DataTemplateSelector {
      public DataTemplate JasenmaksuTemplate {
         get; set;
      }

      public DataTemplate MaksuvapautusTemplate {
         get; set;
      }

      protected override DataTemplate OnSelectTemplate (object item, BindableObject container) {

         return ( (JasenmaksuViewModel) item ).Jasenmaksu.Tyyppi != JasenmaksuTyyppi.Maksuvapautus
               ? JasenmaksuTemplate
               : MaksuvapautusTemplate;
      }
   }
}
