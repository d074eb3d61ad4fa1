/*
 * Three linked records. Lehtitilaus points to a LehdenTilaustyyppi, which in turn points to a
 * Lehti. Each link appears both as an integer id and as an object property, and nothing here keeps
 * the pair in step.
 */
using Newtonsoft.Json;
using System;

namespace KiltaMobiili.BLL
{
	public class LehdenTilaustyyppi
	{
		public int Id { get; set; }

		/// <summary>
		/// Pins the JSON name to "Tilaustyyppi" whatever naming rules the serializer would
		/// otherwise apply.
		/// </summary>
		[JsonProperty("Tilaustyyppi")]
		public string Tilaustyyppi { get; set; }

		public int LehtiId { get; set; }

		public int Tilausjakso { get; set; }

		/// <summary>
		/// This is set independently of LehtiId.
		/// </summary>
		public virtual Lehti Lehti { get; set; }
	}

	public class Lehti
	{
		public int Id { get; set; }

		public string Nimi { get; set; }
	}

	public class Lehtitilaus
	{
		public int Id { get; set; }

		public int SaajaId { get; set; }

		public int TilaustyyppiId { get; set; }

		public DateTime? Alkupvm { get; set; }

		public DateTime? Loppupvm { get; set; }

		public int MaksajaId { get; set; }

		public string Saaja { get; set; }

		/// <summary>
		/// The object form of TilaustyyppiId. It may be null when only the id was filled.
		/// </summary>
		public LehdenTilaustyyppi Tilaustyyppi { get; set; }
	}
}
