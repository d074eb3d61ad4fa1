/*
 * Links a role id, a person id and an organisation id, with the person also available as a Taho
 * reference.
 */
namespace KiltaMobiili.BLL
{
	public class TahoRooli
	{
		public int RooliId { get; set; }

		public int HenkiloId { get; set; }

		public int OrganisaatioId { get; set; }

		public virtual Taho Henkilo { get; set; }
	}
}
