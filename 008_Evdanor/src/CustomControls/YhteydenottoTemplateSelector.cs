/*
 * Picks the message template for each conversation item: items with IsJasenenViesti true get
 * KysymysTemplate, and all others get VastausTemplate.
 */
using Evdanor.ViewModels;
using Xamarin.Forms;

namespace Evdanor.CustomControls
{
    public class YhteydenottoTemplateSelector : DataTemplateSelector
    {
        public DataTemplate KysymysTemplate { get; set; }
        public DataTemplate VastausTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The item is cast directly, so an item of any other type throws InvalidCastException.
            if (!((YhteydenottoViestiViewModel)item).IsJasenenViesti)
            {
                return VastausTemplate;
            }
            else
            {
                return KysymysTemplate;
            }
        }
    }
    
}
