/*
 * An id/name record used by PaloOnnettomuusTyyppi and PaloTapahtuma.
 */
namespace KiltaMobiili.BLL
{
	public class PaloTapahtumaTyyppi
	{
		public int Id { get; set; }

		public string Nimi { get; set; }
	}
}
