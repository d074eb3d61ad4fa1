/*
 * A record of plain string fields for names, contact details, a postcode and a password. JasenId
 * is a string here, unlike the integer ids elsewhere.
 */
namespace KiltaMobiili.BLL
{
	public class Kirjautumistiedot
	{
		public string JasenId { get; set; }

		public string Etunimi { get; set; }

		public string Sukunimi { get; set; }

		public string Sahkoposti { get; set; }

		public string Puhelinnumero { get; set; }

		public string Postinumero { get; set; }

		public string Salasana { get; set; }
	}
}
