using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels.Jasenmaksut;
using Microsoft.AppCenter.Analytics;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views.Jasenmaksut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JasenmaksutAmmattiliitto : BaseContentPage
    {
        public JasenmaksutAmmattiliitto()
        {
            InitializeComponent();

            Analytics.TrackEvent("Page: MyFeesAndInvoices");
        }

        private void InvoiceList_Refreshing(object sender, System.EventArgs e)
        {

            if (this.BindingContext is JasenmaksutAmmattiliittoViewModel viewModel)
            {
                _ = viewModel.LoadAsync();
            }

            InvoiceList.EndRefreshing();
        }

        private View CreateJasenmaksuTemplate()
        {
            var iconLabel = new Label
            {
                FontSize = 30,
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)FindResource("BasicIcon"),
                Text = Translate("Labels.IconJasenmaksu"),
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(iconLabel, 0);

            var alkupvmLabel = new Label();
            alkupvmLabel.SetBinding(VisualElement.IsVisibleProperty, "Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible");
            alkupvmLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Alkupvm", stringFormat: "{0:dd.MM.yyyy}"));

            var separatorLabel = new Label();
            separatorLabel.SetBinding(VisualElement.IsVisibleProperty, "Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible");
            separatorLabel.Style = (Style)FindResource("SmallListHeader");
            separatorLabel.Text = "-";

            var loppupvmLabel = new Label();
            loppupvmLabel.SetBinding(VisualElement.IsVisibleProperty, "Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible");
            loppupvmLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Loppupvm", stringFormat: "{0:dd.MM.yyyy}"));

            var periodLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            periodLayout.Children.Add(alkupvmLabel);
            periodLayout.Children.Add(separatorLabel);
            periodLayout.Children.Add(loppupvmLabel);

            var nimiLabel = new Label();
            nimiLabel.SetBinding(Label.TextProperty, "MaksunNimi");

            var summaLabel = new Label();
            summaLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Summa", stringFormat: "{0:F2}"));

            var currencyLabel = new Label { Text = "€" };

            var amountLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            amountLayout.Children.Add(nimiLabel);
            amountLayout.Children.Add(summaLabel);
            amountLayout.Children.Add(currencyLabel);

            var kirjausPvmTitle = new Label { Text = Translate("Labels.KirjausPvm") };

            var tositepvmLabel = new Label();
            tositepvmLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Tositepvm", stringFormat: "{0:dd.MM.yyyy}"));

            var dateLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            dateLayout.Children.Add(kirjausPvmTitle);
            dateLayout.Children.Add(tositepvmLabel);

            var buttonLayout = new StackLayout { Padding = new Thickness(0, 10, 0, 0) };
            buttonLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Jasenmaksu.LaskutiedostoUrl", converter: (IValueConverter)FindResource("NullToVisibilityConverter")));

            var openInvoiceButton = new Button
            {
                BackgroundColor = Color.FromHex("#68AA4C")
            };
            openInvoiceButton.Clicked += Handle_Clicked;
            openInvoiceButton.SetBinding(Button.CommandParameterProperty, ".");
            openInvoiceButton.CornerRadius = 5;
            openInvoiceButton.HeightRequest = 40;
            openInvoiceButton.HorizontalOptions = LayoutOptions.StartAndExpand;
            openInvoiceButton.Text = Translate("Labels.AvaaLasku");
            openInvoiceButton.TextColor = Color.White;
            openInvoiceButton.WidthRequest = 120;
            buttonLayout.Children.Add(openInvoiceButton);

            var detailsLayout = new StackLayout();
            Grid.SetColumn(detailsLayout, 1);
            detailsLayout.Children.Add(periodLayout);
            detailsLayout.Children.Add(amountLayout);
            detailsLayout.Children.Add(dateLayout);
            detailsLayout.Children.Add(buttonLayout);

            var grid = new Grid { Padding = new Thickness(0, 10) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            grid.Children.Add(iconLabel);
            grid.Children.Add(detailsLayout);

            var cardMain = new StackLayout { Style = (Style)FindResource("CardMain") };
            cardMain.Children.Add(grid);

            var cardOuter = new StackLayout { Style = (Style)FindResource("CardOuter") };
            cardOuter.Children.Add(cardMain);

            var cardPadding = new StackLayout { Style = (Style)FindResource("CardPadding") };
            cardPadding.Children.Add(cardOuter);

            return cardPadding;
        }

        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Value = key }).ProvideValue(null);
        }
    }
}
