using KiltaMobiili.CustomControls;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace Evdanor.Views
{
	public class JasenkorttiEvdanor : KiltaMobiili.Views.Jasenkortti
	{
		public JasenkorttiEvdanor()
		{
			// The binding context is set before any content, so later bindings resolve against
			// this member's data.
			var vm = new TahoViewModel(KiltaAuthenticationManager.UserData, Asetukset);
			BindingContext = vm;

            // The layout starts empty, and the card elements are placed into it before it is shown.
            var relativelayout = new RelativeLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            MuodostaKortti(relativelayout);
            Content = relativelayout;
        }
    }

}
