/*
 * A record with an Id, a title, a hash string, a boolean flag, and required start and end dates.
 */
using System;

namespace KiltaMobiili.BLL
{
	public class Kysely
	{
		public int Id { get; set; }

		public string Otsikko { get; set; }

		public string KyselyHash { get; set; }

		public bool TunnistaVastaaja { get; set; }

		public DateTime Alkupvm { get; set; }

		public DateTime Loppupvm { get; set; }
	}
}
