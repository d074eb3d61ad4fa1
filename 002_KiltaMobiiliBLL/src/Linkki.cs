/*
 * A link record with a title, URL and description, an optional order value, and optional created
 * and updated times.
 */
using System;

namespace KiltaMobiili.BLL
{
	public class Linkki
	{
		public virtual int Id { get; set; }

		public string Otsikko { get; set; }

		public string Url { get; set; }

		public string Kuvaus { get; set; }

		public int? Jarjestys { get; set; }

		public DateTime? Luotu { get; set; }

		public DateTime? Paivitetty { get; set; }
	}
}
