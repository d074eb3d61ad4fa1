/*
 * A record of a feedback text with the sender's user id, name and email, a recipient id and a
 * required date.
 */
using System;

namespace KiltaMobiili.BLL
{
	public class Kayttajapalaute
	{
		public int Id { get; set; }

		public int KayttajaId { get; set; }

		public string Nimi { get; set; }

		public string LahettajaEmail { get; set; }

		public int SaajaId { get; set; }

		public DateTime Pvm { get; set; }

		public string Palaute { get; set; }
	}
}
