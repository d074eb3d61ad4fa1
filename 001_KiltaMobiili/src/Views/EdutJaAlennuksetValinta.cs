/*
 * Lists the benefit categories from EdutJaAlennuksetValintaViewModel. On a tap, it opens
 * EdutJaAlennuksetMain with three flags that say which category was chosen.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Valinta valtakunnallisten, yhdistyskohtaisten ja alueellisten etujen välillä.
    /// </summary>
    public class EdutJaAlennuksetValinta : BaseContentPage
    {
        public EdutJaAlennuksetValinta()
        {
            var viewModel = new EdutJaAlennuksetValintaViewModel();
            Title = LanguageManager.Labels.EdutJaAlennukset;
            BindingContext = viewModel;

            var lstKategoriat = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };
            // The binding is set on the template, so every TextCell shows its own category's Nimi.
            lstKategoriat.ItemTemplate.SetBinding(TextCell.TextProperty, nameof(EtuKategoria.Nimi));
            lstKategoriat.SetBinding(ListView.ItemsSourceProperty, nameof(EdutJaAlennuksetValintaViewModel.ErilaisetEtuKategoriat));
            lstKategoriat.ItemTapped += async (s, e) =>
            {
                UiUtils.ListView_ItemTapped(s, e);
                var id = ((EtuKategoria)e.Item).Id;
                // One flag is true when the tapped Id matches one of the three EtuKategoriat
                // values. Any other Id opens the page with all three flags false.
                await Navigation.PushAsync(new EdutJaAlennuksetMain(id == EtuKategoriat.Valtakunnalliset, id == EtuKategoriat.Yhdistyskohtaiset, id == EtuKategoriat.Alueelliset));
            };
            Content = lstKategoriat;
        }
    }
}
