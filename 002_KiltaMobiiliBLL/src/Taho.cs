/*
 * A record of names, postal and contact details, login credentials and tokens, plus extra
 * FieldValue entries. Derived properties build an identifier, a full name and a two-line address
 * from the stored fields. TokenType is serialized by name, and new instances start with
 * Muokkausoikeus true.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace KiltaMobiili.BLL
{
	public class Taho
	{
		public virtual int TahoId { get; set; }

		public virtual int? MaaId { get; set; }

		public string MaaNimi { get; set; }

		public string Etunimi { get; set; }

		public string Sukunimi { get; set; }

		public string Lisanimi { get; set; }

		public string Syntymavuosi { get; set; }

		public string Postiosoite { get; set; }

		public string Postitoimipaikka { get; set; }

		public string Postinumero { get; set; }

		public string Email { get; set; }

		public string Email2 { get; set; }

		public string Puhelin { get; set; }

		public string Matkapuhelin { get; set; }

		public string Www { get; set; }

		public string RSS { get; set; }

		public string YTunnus { get; set; }

		public string Salasana { get; set; }

		public string AuthToken { get; set; }

		public DateTime? AccessTokenVoimassaAsti { get; set; }

		public string RefreshToken { get; set; }

		/// <summary>
		/// StringEnumConverter writes the member name and accepts either a name or a number when
		/// reading.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public TokenType TokenType { get; set; }

		public string Jasentunnus { get; set; }

		/// <summary>
		/// Falls back to TahoId as text when Jasentunnus is null or empty. For example, TahoId 42
		/// with no Jasentunnus gives "42".
		/// </summary>
		public string Jasentunniste
		{
			get
			{
				if (string.IsNullOrEmpty(Jasentunnus))
				{
					return TahoId.ToString();
				}
				return Jasentunnus;
			}
		}

		public bool Muokkausoikeus { get; set; }

		public string Lisatiedot { get; set; }

		public string PushToken { get; set; }

		public DateTime? MobiilikortinKayttooikeusPeruttuPvm { get; set; }

		public DateTime? Luotu { get; set; }

		public DateTime? Paivitetty { get; set; }

		/// <summary>
		/// Adds Etunimi and a space only when Etunimi is non-empty, so a missing first name yields
		/// just Sukunimi with no leading space.
		/// </summary>
		public string KokoNimi => (string.IsNullOrEmpty(Etunimi) ? string.Empty : (Etunimi + " ")) + Sukunimi;

		/// <summary>
		/// Puts Postiosoite on the first line, then Postinumero and Postitoimipaikka joined by a
		/// space. Null parts become empty, but the separators stay.
		/// </summary>
		public string Osoite => Postiosoite + Environment.NewLine + Postinumero + " " + Postitoimipaikka;

		/// <summary>
		/// Each FieldValue carries its own TahoId, and nothing here checks that it matches this
		/// record.
		/// </summary>
		public virtual ICollection<FieldValue> Lisakentat { get; set; }

		/// <summary>
		/// Defaults Muokkausoikeus to true. A deserializer that finds the field in input overwrites
		/// it.
		/// </summary>
		public Taho()
		{
			Muokkausoikeus = true;
		}
	}
}
