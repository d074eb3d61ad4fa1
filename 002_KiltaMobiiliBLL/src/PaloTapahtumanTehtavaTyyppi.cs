/*
 * An id/name record collected by PaloTapahtuma.TapahtumanTehtavat.
 */
namespace KiltaMobiili.BLL
{
	public class PaloTapahtumanTehtavaTyyppi
	{
		public int Id { get; set; }

		public string Nimi { get; set; }
	}
}
