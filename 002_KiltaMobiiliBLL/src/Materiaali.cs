/*
 * A three-level hierarchy. Materiaalilaji holds Materiaalialilaji children in Alilajit, and each
 * of those holds Materiaali items in Materiaalit. Each child keeps both a parent id and a virtual
 * parent reference, and every level has an optional Jarjestys order value. Maa is a separate
 * id/name record. All collections start null.
 */
using System.Collections.Generic;

namespace KiltaMobiili.BLL
{
	public class Maa
	{
		public virtual int Id { get; set; }

		public string MaanNimi { get; set; }
	}

	public class Materiaali
	{
		public int Id { get; set; }

		/// <summary>
		/// The parent's id, set separately from the Materiaalialilaji reference below.
		/// </summary>
		public int MateriaalialilajiId { get; set; }

		public int? Jarjestys { get; set; }

		public string Nimi { get; set; }

		public string MimeType { get; set; }

		/// <summary>
		/// The size is stored as display text, not as a number.
		/// </summary>
		public string Koko { get; set; }

		public string Linkki { get; set; }

		public virtual Materiaalialilaji Materiaalialilaji { get; set; }
	}

	public class Materiaalialilaji
	{
		public int Id { get; set; }

		/// <summary>
		/// The parent's id, kept separately from the Materiaalilaji reference.
		/// </summary>
		public int MateriaalilajiId { get; set; }

		public int? Jarjestys { get; set; }

		public string Nimi { get; set; }

		public virtual Materiaalilaji Materiaalilaji { get; set; }

		public virtual ICollection<Materiaali> Materiaalit { get; set; }
	}

	public class Materiaalilaji
	{
		public int Id { get; set; }

		public int? Jarjestys { get; set; }

		public string Nimi { get; set; }

		public virtual ICollection<Materiaalialilaji> Alilajit { get; set; }
	}
}
