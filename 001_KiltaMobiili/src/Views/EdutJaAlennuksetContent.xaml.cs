/*
 * A content page shown as a tab for one category view model, taking its title from that model's
 * name and binding to it, so the busy flag and empty-data message that callers set appear through
 * the page's bindings.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.CustomControls;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EdutJaAlennuksetContent : BaseContentPage
    {
        private JasenetukategoriaViewModel viewModel;

        public EdutJaAlennuksetContent(JasenetukategoriaViewModel kategoria) {
            viewModel = kategoria;
            Title = kategoria.Nimi;
            IconImageSource = Asetukset.TabKuvakeJasenetu;
            // The binding context is assigned before InitializeComponent, so the page's bindings
            // already point at this view model when the page's layout is built.
            BindingContext = viewModel;
            InitializeComponent();
        }

        public void SetIsBusy(bool busy)
        {
            viewModel.IsBusy = busy;
        }

        public void SetNoDataMessage(string message) {
            viewModel.NoDataMessage = message;
        }
    }
}
