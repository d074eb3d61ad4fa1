/*
 * Wraps a list of KayttajanAsetus entries. The list starts null.
 */
using System.Collections.Generic;

namespace KiltaMobiili.BLL
{
	public class OmatAsetukset
	{
		public List<KayttajanAsetus> KayttajanAsetukset { get; set; }
	}
}
