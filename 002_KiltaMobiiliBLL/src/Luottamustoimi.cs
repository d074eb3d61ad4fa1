/*
 * A record linking a task text to a person and an organisation by id. Copies of the person's name
 * and contact strings sit alongside, with an optional start date and an OrderBy sort value.
 */
using System;

namespace KiltaMobiili.BLL
{
	public class Luottamustoimi
	{
		public virtual int Id { get; set; }

		public string Tehtava { get; set; }

		public int HenkiloId { get; set; }

		public string HenkilonNimi { get; set; }

		public string HenkilonPuhelin { get; set; }

		public string HenkilonEmail { get; set; }

		public int OrganisaatioId { get; set; }

		public string OrganisaatioNimi { get; set; }

		public DateTime? Alkupvm { get; set; }

		public int OrderBy { get; set; }

		/// <summary>
		/// Returns Tehtava alone, which may be null, so the object displays only as its task text.
		/// </summary>
		public override string ToString()
		{
			return Tehtava;
		}
	}
}
