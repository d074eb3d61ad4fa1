/*
 * A tree node. Each item can point to a Parent, hold children in Alakohdat and belong to a
 * MobiilijasenkorttiSisaltokategoria. ParentId and KategoriaId mirror those links as plain keys
 * and are not synchronised with them.
 */
using System;
using System.Collections.Generic;

namespace KiltaMobiili.BLL
{
	public class MobiilijasenkorttiSisalto
	{
		public virtual int Id { get; set; }

		public string Nimi { get; set; }

		public int? Jarjestysnumero { get; set; }

		public int? KategoriaId { get; set; }

		public int? ParentId { get; set; }

		public string KuvaUrl { get; set; }

		public string Kuvaus { get; set; }

		public string NavigateUrl { get; set; }

		/// <summary>
		/// Nullable, so "unset" stays distinct from false.
		/// </summary>
		public bool? TekstitPiilotettu { get; set; }

		public DateTime? Luotu { get; set; }

		public DateTime? Paivitetty { get; set; }

		public virtual MobiilijasenkorttiSisalto Parent { get; set; }

		public virtual MobiilijasenkorttiSisaltokategoria Kategoria { get; set; }

		public virtual ICollection<MobiilijasenkorttiSisalto> Alakohdat { get; set; }

		/// <summary>
		/// Starts Alakohdat empty so a new node can take children and be enumerated without a null
		/// check.
		/// </summary>
		public MobiilijasenkorttiSisalto()
		{
			Alakohdat = new List<MobiilijasenkorttiSisalto>();
		}

		/// <summary>
		/// Returns Nimi, which may be null.
		/// </summary>
		public override string ToString()
		{
			return Nimi;
		}
	}
}
