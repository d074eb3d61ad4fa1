/*
 * A name/value setting stored as strings and keyed only by a user id, with no Id of its own.
 */
namespace KiltaMobiili.BLL
{
	public class KayttajanAsetus
	{
		public int KayttajaId { get; set; }

		public string AsetusNimi { get; set; }

		public string Arvo { get; set; }
	}
}
