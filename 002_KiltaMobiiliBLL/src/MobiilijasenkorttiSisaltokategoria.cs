/*
 * A category record with a name, two boolean flags, an optional order number and timestamps.
 * ToString returns Nimi, so a category displays as its name.
 */
using System;

namespace KiltaMobiili.BLL
{
	public class MobiilijasenkorttiSisaltokategoria
	{
		public virtual int Id { get; set; }

		public string Nimi { get; set; }

		public bool Kaksitasoinen { get; set; }

		public bool KuvatKaytossa { get; set; }

		public int? Jarjestysnumero { get; set; }

		public DateTime? Luotu { get; set; }

		public DateTime? Paivitetty { get; set; }

		public override string ToString()
		{
			return Nimi;
		}
	}
}
