/*
 * A record linking a member id to an association id. It has a required start date, optional end
 * and joining dates, and the association available as a Taho object.
 */
using System;

namespace KiltaMobiili.BLL
{
	public class Jasenyys
	{
		public virtual int Id { get; set; }

		public int JasenId { get; set; }

		public int JasenyhdistysId { get; set; }

		public int? JasenlajiId { get; set; }

		public DateTime Alkupvm { get; set; }

		/// <summary>
		/// A null Loppupvm leaves the end open. Alkupvm cannot be null and defaults to
		/// DateTime.MinValue.
		/// </summary>
		public DateTime? Loppupvm { get; set; }

		/// <summary>
		/// This is set separately from JasenyhdistysId.
		/// </summary>
		public virtual Taho Jasenyhdistys { get; set; }

		public string Lisatiedot { get; set; }

		public string Jasenlaji { get; set; }

		public DateTime? LiittoonLiittymispvm { get; set; }
	}
}
