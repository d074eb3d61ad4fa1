/*
 * A type record with a name, a second-language name, an integer measurement field, two flags and a
 * collection of PaloTapahtumaTyyppi.
 */
using System.Collections.ObjectModel;

namespace KiltaMobiili.BLL
{
	public class PaloOnnettomuusTyyppi
	{
		public int Id { get; set; }

		public string Nimi { get; set; }

		public string NimiRuotsiksi { get; set; }

		public int Mittausyksikkö { get; set; }

		public bool EiKaytossa { get; set; }

		public bool KysytaanRating { get; set; }

		/// <summary>
		/// A public field, not a property. It starts null.
		/// </summary>
		public ObservableCollection<PaloTapahtumaTyyppi> PaloTapahtumaTyypit;
	}
}
