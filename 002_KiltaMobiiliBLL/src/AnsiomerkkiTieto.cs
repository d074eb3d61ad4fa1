/*
 * A data record that ties a Taho id to an AnsiomerkkiInfo id. It also holds optional dates,
 * numbers, payer and association ids, and free text. It can carry the linked AnsiomerkkiInfo
 * object directly.
 */
using System;

namespace KiltaMobiili.BLL
{
	public class AnsiomerkkiTieto
	{
		public int Id { get; set; }

		public int TahoId { get; set; }

		public int AnsiomerkkiId { get; set; }

		public DateTime? Myonnettypvm { get; set; }

		/// <summary>
		/// This is a text form kept beside the nullable Myonnettypvm. Nothing here keeps the two in
		/// step.
		/// </summary>
		public string MyonnettupvmTxt { get; set; }

		public int? Ansiomerkkinumero { get; set; }

		public int? MaksajaId { get; set; }

		public int? PiiriId { get; set; }

		public int? EsittajayhdistysId { get; set; }

		public DateTime? Laskutettu { get; set; }

		public DateTime? Maksupvm { get; set; }

		public string Info { get; set; }

		public string Esittajayhdistys { get; set; }

		public DateTime? Luotu { get; set; }

		public string Icon { get; set; }

		/// <summary>
		/// This is set apart from AnsiomerkkiId. Assigning one does not update the other.
		/// </summary>
		public virtual AnsiomerkkiInfo AnsiomerkkiInfo { get; set; }
	}
}
