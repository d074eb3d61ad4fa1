/*
 * Member info tab page that extends the shared Jasentiedot page with a Kayttajat tab and retitles
 * the first two tabs from the app's texts.
 */
using KiltaMobiili.ViewModels;
using KiltaMobiili.Views;
using Garvivel.Language;
using Xamarin.Forms;

namespace Garvivel.Views
{
    public class JasentiedotGarvivel : Jasentiedot
    {
        public JasentiedotGarvivel(TahoViewModel viewModel) : base(viewModel)
        {
            Children.Add(new Kayttajat());

            // Indexing by position only works if the base constructor has already added at least
            // one child.
            Children[0].Title = LanguageManagerGarvivel.CustomContent.GarvivelJasentiedot;
            Children[1].Title = LanguageManagerGarvivel.CustomContent.GarvivelYhdistystiedot;
        }
    }
}
