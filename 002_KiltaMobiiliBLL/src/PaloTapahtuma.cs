/*
 * An event record that links an organisation, a leader, an event type and an optional accident
 * type, each both by id and by virtual navigation property. It also carries three collections:
 * unit Taho records, task types and participants. Its times, counts and distance are plain values
 * set by callers. Nothing here keeps the ids and objects consistent.
 */
using System;
using System.Collections.Generic;

namespace KiltaMobiili.BLL
{
	public class PaloTapahtuma
	{
		public int Id { get; set; }

		public int PalokuntaId { get; set; }

		public int TapahtumatyyppiId { get; set; }

		/// <summary>
		/// Nullable because an accident type is optional, matching the nullable OnnettomuusTyyppi.
		/// </summary>
		public int? OnnettomuustyyppiId { get; set; }

		public int? JohtajaId { get; set; }

		public DateTime Alkupvm { get; set; }

		public string Kuvaus { get; set; }

		public string Seloste { get; set; }

		public string Osoite { get; set; }

		public int Kesto { get; set; }

		public bool MaksetaanKorvausta { get; set; }

		/// <summary>
		/// Nullable so an unrecorded distance stays distinct from zero.
		/// </summary>
		public decimal? AjetutKilometrit { get; set; }

		public int? Henkiloita { get; set; }

		public int OsallistujienLkm { get; set; }

		/// <summary>
		/// Both Palokunta and Johtaja reference Taho and are set independently of PalokuntaId and
		/// JohtajaId.
		/// </summary>
		public virtual Taho Palokunta { get; set; }

		public virtual Taho Johtaja { get; set; }

		public virtual PaloTapahtumaTyyppi TapahtumaTyyppi { get; set; }

		public virtual PaloOnnettomuusTyyppi OnnettomuusTyyppi { get; set; }

		/// <summary>
		/// These three collections start null and must be created before items are added.
		/// </summary>
		public virtual ICollection<Taho> TapahtumanOsastot { get; set; }

		public virtual ICollection<PaloTapahtumanTehtavaTyyppi> TapahtumanTehtavat { get; set; }

		public virtual ICollection<PaloTapahtumanOsallistuja> TapahtumanOsallistujat { get; set; }
	}
}
