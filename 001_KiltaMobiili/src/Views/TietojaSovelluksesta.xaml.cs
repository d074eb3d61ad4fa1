/*
 * A page that builds its own view model, binds to it, and takes its title from the model's Otsikko
 * value.
 */
using KiltaMobiili.BasePages;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views
{
    public partial class TietojaSovelluksesta : BaseContentPage
    {
        public TietojaSovelluksesta ()
        {
            InitializeComponent ();
            AboutAppViewModel viewModel = new AboutAppViewModel();
            BindingContext = viewModel;
            // This copies Otsikko once rather than binding it, so later changes to Otsikko do not
            // update the page title.
            Title = viewModel.Otsikko;
        }
    }
}
