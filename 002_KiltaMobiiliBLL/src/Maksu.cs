/*
 * Payment and member-benefit records with no logic. Jasenmaksu ties dated amounts to a Jasenyys
 * and serializes its two enums as names. Jasenetukategoria collects TahoJasenpalvelukuvaus
 * providers. JasenmaksuHinnasto holds nullable price limits and a list of Maksuyhteystieto. The
 * remaining classes hold reference strings, exemption reasons and exemption periods.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace KiltaMobiili.BLL
{
	/// <summary>
	/// Four payment strings plus a string dictionary. The amount here is text, not a decimal.
	/// </summary>
	public class ItsemaksavanViitetieto
	{
		public string Jasenmaksu { get; set; }

		public string Maksuviite { get; set; }

		public string Tilinumero { get; set; }

		public string Virtuaaliviivakoodi { get; set; }

		/// <summary>
		/// Starts null, so callers create it before adding entries.
		/// </summary>
		public Dictionary<string, string> MaksuParams { get; set; }
	}

	public class Jasenetu
	{
		public virtual int Id { get; set; }

		public string Palvelu { get; set; }

		public int PalvelukuvausId { get; set; }

		public string Organisaatio { get; set; }

		public string Url { get; set; }

		/// <summary>
		/// Raw image bytes sit beside KuvaUrl. Either may be filled without the other.
		/// </summary>
		public byte[] Kuva { get; set; }

		public int? Jarjestys { get; set; }

		public string KuvaUrl { get; set; }
	}

	public class Jasenetukategoria
	{
		public virtual int Id { get; set; }

		public string Nimi { get; set; }

		public virtual IEnumerable<TahoJasenpalvelukuvaus> Palveluntarjoajat { get; set; }

		/// <summary>
		/// Starts Palveluntarjoajat as an empty List so callers can enumerate it without a null
		/// check. Because the property is typed IEnumerable, adding needs a cast or a replacement
		/// list.
		/// </summary>
		public Jasenetukategoria()
		{
			Palveluntarjoajat = new List<TahoJasenpalvelukuvaus>();
		}
	}

	/// <summary>
	/// Every price field is a nullable decimal, so a missing value stays distinct from zero.
	/// </summary>
	public class JasenmaksuHinnasto
	{
		public int? Vuosi { get; set; }

		public decimal? ProsenttiPalkasta { get; set; }

		public decimal? SummaVahintaan { get; set; }

		public decimal? SummaEnintaan { get; set; }

		public decimal? YrittajaKuukausimaksu { get; set; }

		public System.Collections.ObjectModel.ObservableCollection<Maksuyhteystieto> Maksuyhteystiedot { get; set; }
	}

	public class Jasenmaksu
	{
		public virtual int Id { get; set; }

		/// <summary>
		/// Both period dates are required, so a default instance has DateTime.MinValue in each.
		/// </summary>
		public DateTime Alkupvm { get; set; }

		public DateTime Loppupvm { get; set; }

		public DateTime? Tositepvm { get; set; }

		public decimal? Summa { get; set; }

		public string Verovuosi { get; set; }

		/// <summary>
		/// StringEnumConverter writes the member name instead of its number and reads either form
		/// back.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public JasenmaksuTyyppi Tyyppi { get; set; }

		public string Tilittaja { get; set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public JasenmaksuTila Tila { get; set; }

		/// <summary>
		/// The membership object. No id field for it exists in this class.
		/// </summary>
		public virtual Jasenyys Jasenyys { get; set; }

		public string Maksuvapautuksensyy { get; set; }

		public string LaskutiedostoUrl { get; set; }

		/// <summary>
		/// Starts null like MaksuParams in ItsemaksavanViitetieto.
		/// </summary>
		public virtual System.Collections.Generic.Dictionary<string, string> MaksuParams { get; set; }
	}

	public class JasenmaksuvapautuksenSyy
	{
		public virtual int? Id { get; set; }

		public string Syy { get; set; }
	}

	/// <summary>
	/// An exemption period with required dates, nullable reason and owner ids, and audit times and
	/// author strings.
	/// </summary>
	public class Jasenmaksuvapautus
	{
		public virtual int? Id { get; set; }

		public virtual int? SyyId { get; set; }

		public virtual int? TahoId { get; set; }

		public DateTime Alkupvm { get; set; }

		public DateTime Loppupvm { get; set; }

		public DateTime? Luotu { get; set; }

		public string Luoja { get; set; }

		public DateTime? Paivitetty { get; set; }

		public string Paivittaja { get; set; }
	}
}
