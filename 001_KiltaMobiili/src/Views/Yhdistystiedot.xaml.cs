using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels;

namespace KiltaMobiili.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Yhdistystiedot : BaseContentPage
    {
        public YhdistystiedotViewModel YhdistystiedotViewModel { get; set; }

        public Yhdistystiedot(TahoViewModel tahoViewModel)
        {
            InitializeComponent();

            if (KiltaAuthenticationManager.UserIsAuthenticated == true)
            {
                YhdistystiedotViewModel = new YhdistystiedotViewModel(KiltaAuthenticationManager);
            }

            BindingContext = this;
        }

        protected override void OnAppearing()
        {
            YhdistystiedotViewModel.HaeTiedot();
        }
    }
}
