/*
 * Builds a scrollable list of the signed-in user's settings from UserSettings.KayttajanAsetukset,
 * one "name: value" label per setting under a page header, entirely in the constructor.
 */
using System.Linq;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BasePages;
using KiltaMobiili.Language;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Käyttäjän palvelimelle tallennetut asetukset (UserSettings, haettu kirjautumisessa) nimi–arvo-riveinä.
    /// </summary>
    public class KayttajanAsetukset : BaseContentPage
    {
        public KayttajanAsetukset()
        {
            Title = LanguageManager.Labels.KayttajanAsetukset;

            var lista = new StackLayout { Padding = new Thickness(20, 10) };
            lista.Children.Add(new Label { Style = (Style)Application.Current.Resources["PageHeader"], Text = LanguageManager.Labels.KayttajanAsetukset });

            // A null settings object or list becomes an empty sequence, so the loop adds nothing
            // and the Any check below adds the single TyhjakenttaMerkki label instead.
            var asetukset = UserSettings.KayttajanAsetukset?.Asetukset ?? Enumerable.Empty<BLL.KayttajanAsetus>();
            foreach (var asetus in asetukset)
            {
                lista.Children.Add(new Label { Style = (Style)Application.Current.Resources["BasicText"], Text = asetus.AsetusNimi + ": " + asetus.Arvo });
            }
            if (!asetukset.Any())
            {
                lista.Children.Add(new Label { Style = (Style)Application.Current.Resources["BasicText"], Text = Asetukset.TyhjakenttaMerkki });
            }

            Content = new ScrollView { Content = lista };
        }
    }
}
