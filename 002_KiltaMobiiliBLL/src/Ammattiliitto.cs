/*
 * A settable data record with an Id, an optional parent-group id, two name strings and a
 * description string.
 */
namespace KiltaMobiili.BLL
{
	public class Ammattiliitto
	{
		public int Id { get; set; }

		public int? Paaryhmaid { get; set; }

		public string Nimi { get; set; } = null;

		public string NimiSWE { get; set; }

		public string Kuvaus { get; set; }
	}
}
