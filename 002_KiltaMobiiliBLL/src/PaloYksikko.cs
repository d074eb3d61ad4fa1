/*
 * A unit record whose display Nimi is built from its code and model year.
 */
namespace KiltaMobiili.BLL
{
	public class PaloYksikko
	{
		public int? Id { get; set; }

		public string OrganisaatioId { get; set; }

		/// <summary>
		/// Joins Tunnus and Vuosimalli with a space. Tunnus "A1" with 2015 gives "A1 2015", and a
		/// null year gives "A1 " with a trailing space.
		/// </summary>
		public string Nimi => Tunnus + " " + Vuosimalli.ToString();

		public string Tunnus { get; set; }

		public int? Vuosimalli { get; set; }
	}
}
