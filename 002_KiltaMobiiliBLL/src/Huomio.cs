/*
 * A record for a titled text item with an active flag, optional start and end dates, a URL and a
 * HuomioTyyppi kind. Nothing here checks the dates against each other.
 */
using System;

namespace KiltaMobiili.BLL
{
	public class Huomio
	{
		public virtual int Id { get; set; }

		public string Otsikko { get; set; }

		public string HuomioTeksti { get; set; }

		public bool Aktiivinen { get; set; }

		public DateTime? Alkupvm { get; set; }

		public DateTime? Loppupvm { get; set; }

		public string Url { get; set; }

		public HuomioTyyppi Tyyppi { get; set; }
	}
}
