using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using KiltaMobiili.Language;

namespace KiltaMobiili.Views.Jasenmaksut {
    public partial class JasenmaksutAmmattiliitto : global::KiltaMobiili.BasePages.BaseContentPage {
        private sealed partial class eh {
            internal object LoadDataTemplate() {
                var cardPadding = new StackLayout();
                var cardOuter = new StackLayout();
                var cardMain = new StackLayout();
                var grid = new Grid();
                var iconLabel = new Label();
                var infoLayout = new StackLayout();
                var datesLayout = new StackLayout();
                var startLabel = new Label();
                var dashLabel = new Label();
                var endLabel = new Label();
                var nameLayout = new StackLayout();
                var nameLabel = new Label();
                var statusLayout = new StackLayout();
                var statusTitleLabel = new Label();
                var statusValueLabel = new Label();

                var nameScope = new NameScope();
                NameScope.SetNameScope(cardPadding, nameScope);

                cardPadding.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "CardPadding" }, VisualElement.StyleProperty, nameScope, 127, 30,
                    cardPadding);
                cardOuter.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "CardOuter" }, VisualElement.StyleProperty, nameScope, 128, 34,
                    cardOuter, cardPadding);
                cardMain.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "CardMain" }, VisualElement.StyleProperty, nameScope, 129, 38,
                    cardMain, cardOuter, cardPadding);

                grid.Padding = new Thickness(0.0, 10.0);
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("15*") });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("85*") });

                Grid.SetColumn(iconLabel, 0);
                iconLabel.FontSize = 30;
                iconLabel.HorizontalOptions = LayoutOptions.Center;
                iconLabel.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "BasicIcon" }, VisualElement.StyleProperty, nameScope, 139, 37,
                    iconLabel, grid, cardMain, cardOuter, cardPadding);
                iconLabel.Text = (string)ProvideValue(new TranslateExtension { Value = "Labels.IconJasenmaksu" }, Label.TextProperty, nameScope, 140, 37,
                    iconLabel, grid, cardMain, cardOuter, cardPadding);
                iconLabel.TextColor = Color.Black;
                iconLabel.VerticalOptions = LayoutOptions.Start;
                grid.Children.Add(iconLabel);

                Grid.SetColumn(infoLayout, 1);

                datesLayout.Orientation = StackOrientation.Horizontal;

                startLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible"));
                startLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Alkupvm", stringFormat: "{0:dd.MM.yyyy}"));
                datesLayout.Children.Add(startLabel);

                dashLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible"));
                dashLabel.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "SmallListHeader" }, VisualElement.StyleProperty, nameScope, 150, 45,
                    dashLabel, datesLayout, infoLayout, grid, cardMain, cardOuter, cardPadding);
                dashLabel.Text = "-";
                datesLayout.Children.Add(dashLabel);

                endLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Asetukset.IsJasenmaksutAlkuJaLoppupvmVisible"));
                endLabel.SetBinding(Label.TextProperty, new Binding("Jasenmaksu.Loppupvm", stringFormat: "{0:dd.MM.yyyy}"));
                datesLayout.Children.Add(endLabel);

                infoLayout.Children.Add(datesLayout);

                nameLayout.Orientation = StackOrientation.Horizontal;
                nameLabel.SetBinding(Label.TextProperty, new Binding("MaksunNimi"));
                nameLayout.Children.Add(nameLabel);

                infoLayout.Children.Add(nameLayout);

                statusLayout.Orientation = StackOrientation.Horizontal;
                statusLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("VapautusKasittelyssa"));

                statusTitleLabel.Text = (string)ProvideValue(new TranslateExtension { Value = "Labels.JasenmaksunTila" }, Label.TextProperty, nameScope, 162, 48,
                    statusTitleLabel, statusLayout, infoLayout, grid, cardMain, cardOuter, cardPadding);
                statusLayout.Children.Add(statusTitleLabel);

                statusValueLabel.Text = (string)ProvideValue(new TranslateExtension { Value = "Labels.Kasittelyssa" }, Label.TextProperty, nameScope, 163, 48,
                    statusValueLabel, statusLayout, infoLayout, grid, cardMain, cardOuter, cardPadding);
                statusLayout.Children.Add(statusValueLabel);

                infoLayout.Children.Add(statusLayout);

                grid.Children.Add(infoLayout);

                cardMain.Children.Add(grid);

                cardOuter.Children.Add(cardMain);

                cardPadding.Children.Add(cardOuter);

                return cardPadding;
            }

            object ProvideValue(IMarkupExtension extension, BindableProperty property, INameScope nameScope, int line, int column, params object[] elementAndAncestors) {
                var objects = new object[elementAndAncestors.Length + parentValues.Length];
                Array.Copy(elementAndAncestors, 0, objects, 0, elementAndAncestors.Length);
                Array.Copy(parentValues, 0, objects, elementAndAncestors.Length, parentValues.Length);

                var target = new SimpleValueTargetProvider(objects, property, nameScope);
                var services = new XamlServiceProvider();
                services.Add(typeof(IProvideValueTarget), target);
                services.Add(typeof(IReferenceProvider), target);
                services.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(line, column)));
                return extension.ProvideValue(services);
            }
        }
    }
}
