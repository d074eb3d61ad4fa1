/*
 * A data record with an Id, a name, a decimal price, three string codes and an optional creation
 * time.
 */
using System;

namespace KiltaMobiili.BLL
{
	public class AnsiomerkkiInfo
	{
		public int Id { get; set; }

		public string Ansiomerkki { get; set; }

		public decimal Hinta { get; set; }

		public string Kirjanpidontili { get; set; }

		public string Kustannuspaikka { get; set; }

		public string Tuotenumero { get; set; }

		public DateTime? Luotu { get; set; }
	}
}
