using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views.Jasenmaksut
{
    public partial class JasenmaksutAmmattiliitto : KiltaMobiili.BasePages.BaseContentPage
    {
        /// <summary>
        /// Builds the empty-state view shown when there are no fees.
        /// </summary>
        private static DataTemplate LuoEiJasenmaksujaTemplate()
        {
            // The factory runs on every instantiation, so both texts are looked up in the language
            // current at that moment.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout();
                // Each instantiated tree gets its own name scope, separate from the page's.
                NameScope.SetNameScope(layout, new NameScope());

                var otsikko = new Label
                {
                    Margin = new Thickness(10d, 65d, 10d, 10d),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 18d,
                    HorizontalOptions = LayoutOptions.Fill,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = Kaanna("Labels.JasenmaksujaiOle")
                };
                layout.Children.Add(otsikko);

                var viesti = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    FontSize = 12d,
                    HorizontalOptions = LayoutOptions.Fill,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = Kaanna("Messages.PalaaMyohemmin")
                };
                layout.Children.Add(viesti);

                return layout;
            });
        }

        private static string Kaanna(string avain)
        {
            var kaannos = new KiltaMobiili.Language.TranslateExtension { Value = avain };
            // The cast throws InvalidCastException if the extension yields anything other than a
            // string.
            return (string)((IMarkupExtension)kaannos).ProvideValue(null);
        }
    }
}
