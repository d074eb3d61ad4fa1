/*
 * Declares a class with no members and a bank contact record. The record's Id can be set only
 * inside the class.
 */
namespace KiltaMobiili.BLL
{
	public class Maksutiedot
	{
	}

	public class Maksuyhteystieto
	{
		public int Id { get; private set; }

		public string Pankki { get; set; }

		public string Iban { get; set; }

		public string Url { get; set; }

		public string KuvaUrl { get; set; }
	}
}
