/*
 * Pairs a message string with one boolean flag. It contains no logic.
 */
namespace KiltaMobiili.BLL
{
	public class Kayttorajoitus
	{
		public string Viesti { get; set; }

		public bool KayttoEstetty { get; set; }
	}
}
