/*
 * A message record with text, a read flag, and optional title, sender and URL strings. A Luotu
 * time and an Ohjaus value are serialized by name. Computed flags report which optional strings
 * are present, and a signature line combines the time and the sender.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace KiltaMobiili.BLL
{
	public class Mobiiliviesti
	{
		public virtual int Id { get; set; }

		public string Viesti { get; set; }

		public bool Luettu { get; set; }

		/// <summary>
		/// These three flags are recomputed from their strings on every read and treat null and
		/// empty the same.
		/// </summary>
		public bool OtsikkoLoytyy => !string.IsNullOrEmpty(Otsikko);

		public bool LahettajaLoytyy => !string.IsNullOrEmpty(Lahettaja);

		public bool UrlLoytyy => !string.IsNullOrEmpty(Url);

		public string Otsikko { get; set; }

		public string Lahettaja { get; set; }

		public string Url { get; set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public MobiiliviestienOhjaus Ohjaus { get; set; }

		public DateTime? Luotu { get; set; }

		/// <summary>
		/// Formats Luotu as dd.MM.yyyy HH:mm and appends "  |  " plus the sender when one is
		/// present. A null Luotu gives an empty date part, so a sender-only message yields "  |  "
		/// followed by the sender.
		/// </summary>
		public string ViestinAllekirjoitus
		{
			get
			{
				string result = $"{Luotu:dd.MM.yyyy HH:mm}";
				if (LahettajaLoytyy)
				{
					result = result + "  |  " + Lahettaja;
				}
				return result;
			}
		}

		public DateTime? Paivitetty { get; set; }
	}
}
