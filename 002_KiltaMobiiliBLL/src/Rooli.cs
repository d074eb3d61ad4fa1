/*
 * Ties a role name to a person through HenkiloId and Henkilo, and to an organisation by integer
 * id.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace KiltaMobiili.BLL
{
	public class Rooli
	{
		public virtual int Id { get; set; }

		public string RooliNimi { get; set; }

		public int HenkiloId { get; set; }

		public virtual Taho Henkilo { get; set; }

		public int OrganisaatioId { get; set; }
	}
}
