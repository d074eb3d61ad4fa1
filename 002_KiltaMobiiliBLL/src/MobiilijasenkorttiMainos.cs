using System;

namespace KiltaMobiili.BLL
{
	/// <summary>
	/// A record with a name, a description, image and target URLs, required start and end dates,
	/// and optional created and updated times. Id can be set only inside the class.
	/// </summary>
	public class MobiilijasenkorttiMainos
	{
		public int Id { get; private set; }

		public string Nimi { get; set; }

		public string Kuvaus { get; set; }

		public string KuvaUrl { get; set; }

		public string Url { get; set; }

		public DateTime AlkuPvm { get; set; }

		public DateTime LoppuPvm { get; set; }

		public DateTime? Luotu { get; set; }

		public DateTime? Paivitetty { get; set; }
	}
}
