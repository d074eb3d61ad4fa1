using System;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// Yleinen listarivi: otsikko, kuvaus, ikoni ja valinnainen napautuksen käsittelijä.
    /// Tag kuljettaa rivin taustalla olevan olion (esim. Tapahtuma).
    /// </summary>
    public class GenericListItem
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public Style DescriptionStyle { get; set; }

        public string Icon { get; set; }

        public Color IconColor { get; set; }

        public object Tag { get; set; }

        public EventHandler OnClick { get; set; }
    }
}
