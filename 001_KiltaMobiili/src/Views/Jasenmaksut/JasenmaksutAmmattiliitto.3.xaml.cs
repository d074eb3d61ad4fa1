using KiltaMobiili.Language;
using KiltaMobiili.ViewModels.Jasenmaksut;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views.Jasenmaksut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JasenmaksutAmmattiliitto : BasePages.BaseContentPage
    {
        public JasenmaksutAmmattiliitto()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each instance is an empty layout, so nothing shows.
        /// </summary>
        private DataTemplate EmptyItemTemplate => new DataTemplate(() => new StackLayout());

        /// <summary>
        /// Each read of this property builds a new template, and Translate runs inside the factory,
        /// so the texts are looked up again whenever a view is created.
        /// </summary>
        private DataTemplate UnavailableTemplate => new DataTemplate(() =>
        {
            var layout = new StackLayout();

            var titleLabel = new Label
            {
                Margin = new Thickness(10, 65, 10, 10),
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("Labels.JasenmaksujaEiSaatavilla")
            };
            layout.Children.Add(titleLabel);

            var hintLabel = new Label
            {
                FontAttributes = FontAttributes.Italic,
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("Messages.KokeileMyohemmin")
            };
            layout.Children.Add(hintLabel);

            return layout;
        });

        private static string Translate(string key)
        {
            var extension = new TranslateExtension { Value = key };
            // Uses the XAML translate extension from code with no service provider; the cast
            // throws if the extension returns anything other than a string.
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }
    }
}
