using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Views.Converters;

namespace KiltaMobiili.Views.Jasenmaksut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JasenmaksutAmmattiliitto : BaseContentPage
    {
        private void InitializeComponent()
        {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("MaksutPage", this);
            if (StyleId == null)
            {
                StyleId = "MaksutPage";
            }

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("NullToVisibilityConverter", new NullToVisibilityConverter());

            var loadingEmptyView = new DataTemplate();
            ((IDataTemplate)loadingEmptyView).LoadTemplate = new LoadingEmptyViewLoader
            {
                parentValues = new object[] { loadingEmptyView, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("LoadingEmptyView", loadingEmptyView);

            var errorEmptyView = new DataTemplate();
            ((IDataTemplate)errorEmptyView).LoadTemplate = new ErrorEmptyViewLoader
            {
                parentValues = new object[] { errorEmptyView, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("ErrorEmptyView", errorEmptyView);

            var nothingFoundEmptyView = new DataTemplate();
            ((IDataTemplate)nothingFoundEmptyView).LoadTemplate = new NothingFoundEmptyViewLoader
            {
                parentValues = new object[] { nothingFoundEmptyView, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("NothingFoundEmptyView", nothingFoundEmptyView);

            resources.Add("TemplateSelector", new EmptyViewTemplateSelector
            {
                EmptyTemplate = nothingFoundEmptyView,
                ErrorTemplate = errorEmptyView,
                LoadingTemplate = loadingEmptyView
            });

            var jasenmaksuTemplate = new DataTemplate();
            ((IDataTemplate)jasenmaksuTemplate).LoadTemplate = new JasenmaksuLoader
            {
                parentValues = new object[] { jasenmaksuTemplate, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("Jasenmaksu", jasenmaksuTemplate);

            var maksuVapautusTemplate = new DataTemplate();
            ((IDataTemplate)maksuVapautusTemplate).LoadTemplate = new MaksuVapautusLoader
            {
                parentValues = new object[] { maksuVapautusTemplate, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("MaksuVapautus", maksuVapautusTemplate);

            resources.Add("JasenmaksuTemplateSelector", new JasenmaksuTemplateSelector
            {
                JasenmaksuTemplate = jasenmaksuTemplate,
                MaksuvapautusTemplate = maksuVapautusTemplate
            });

            Title = Translate("Labels.Jasenmaksut");
            SetBinding(BackgroundColorProperty, new Binding("Asetukset.Tyyli.KorttinakymanTaustavari"));
            SetBinding(IconImageSourceProperty, new Binding("Asetukset.TabKuvakeJasenmaksut"));

            var appResources = Application.Current.Resources;

            var seliteLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 30d
            };
            seliteLabel.SetBinding(Label.TextProperty, new Binding("Asetukset.Tekstit.JasenmaksutSelite", source: this));

            var selite2Label = new Label
            {
                Style = (Style)appResources["BasicText"]
            };
            selite2Label.SetBinding(Label.TextProperty, new Binding("Asetukset.Tekstit.JasenmaksutSelite2", source: this));

            var tekstit = new StackLayout
            {
                Padding = new Thickness(0d, 10d, 10d, 15d)
            };
            tekstit.Children.Add(seliteLabel);
            tekstit.Children.Add(selite2Label);

            var laskuriButton = new Button
            {
                Padding = new Thickness(10d, 0d)
            };
            laskuriButton.Clicked += Handle_SiirryLaskuriin_Clicked;
            laskuriButton.Text = Translate("Messages.SiirryJasenmaksulaskuriin");

            var vapautusButton = new Button
            {
                Padding = new Thickness(10d, 0d)
            };
            vapautusButton.Clicked += Handle_SiirryVapautuksiin_Clicked;
            vapautusButton.Text = Translate("Messages.SiirryJasenmaksuvapaukseen");
            vapautusButton.SetBinding(IsVisibleProperty, new Binding("Asetukset.NaytetaanJasenmaksuvapautusilmoitus", source: this));

            var headerContent = new StackLayout();
            headerContent.Children.Add(tekstit);
            headerContent.Children.Add(laskuriButton);
            headerContent.Children.Add(vapautusButton);

            var header = new Frame
            {
                CornerRadius = 0f,
                BackgroundColor = Color.White,
                Content = headerContent
            };

            var collectionView = new CollectionView();
            collectionView.SetBinding(ItemsView.EmptyViewProperty, new Binding("TemplateState"));
            collectionView.EmptyViewTemplate = (DataTemplate)resources["TemplateSelector"];
            collectionView.ItemTemplate = (DataTemplate)resources["JasenmaksuTemplateSelector"];
            collectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Jasenmaksut"));
            collectionView.Header = header;
            collectionView.Footer = new StackLayout
            {
                HeightRequest = 16d
            };

            var mainLayout = new StackLayout
            {
                Style = (Style)appResources["MainLayout"]
            };
            mainLayout.Children.Add(collectionView);

            var overlay = new Grid
            {
                BackgroundColor = new Color(0d, 0d, 0d, 0.6000000238418579),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            overlay.SetBinding(IsVisibleProperty, new Binding("IsBusy"));

            var indicator = new ActivityIndicator
            {
                VerticalOptions = LayoutOptions.Center
            };
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            indicator.SetBinding(IsVisibleProperty, new Binding("IsBusy"));
            indicator.SetBinding(ActivityIndicator.ColorProperty, new Binding("Asetukset.Tyyli.ActivityIndicatorVari"));

            nameScope.RegisterName("activityOverlay", overlay);
            if (overlay.StyleId == null)
            {
                overlay.StyleId = "activityOverlay";
            }
            nameScope.RegisterName("activityIndicator", indicator);
            if (indicator.StyleId == null)
            {
                indicator.StyleId = "activityIndicator";
            }

            MaksutPage = this;
            activityOverlay = overlay;
            activityIndicator = indicator;

            var root = new Grid();
            root.Children.Add(mainLayout);
            root.Children.Add(overlay);
            root.Children.Add(indicator);

            Content = root;
        }

        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Value = key }).ProvideValue(null);
        }
    }
}
