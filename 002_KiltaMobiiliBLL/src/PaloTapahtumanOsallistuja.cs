/*
 * A participant entry with a nullable Id, a Taho both by id and as an object, a minute count and
 * an optional PaloYksikko. It also holds a collection of plain int unit ids.
 */
using System.Collections.Generic;

namespace KiltaMobiili.BLL
{
	public class PaloTapahtumanOsallistuja
	{
		public int? Id { get; set; }

		public int OsallistujaId { get; set; }

		public int KestoMin { get; set; }

		public int? YksikkoId { get; set; }

		public Taho Osallistuja { get; set; }

		public PaloYksikko Yksikko { get; set; }

		public ICollection<int> OsastoIdt { get; set; }
	}
}
