/*
 * A provider-description record with image bytes and an image URL, an optional association id and
 * order, a JasenetuTyyppi kind and a target URL. It also has a marked flag and an optional usage
 * count. Jasenetukategoria holds these in Palveluntarjoajat.
 */
namespace KiltaMobiili.BLL
{
	public class TahoJasenpalvelukuvaus
	{
		public virtual int Id { get; set; }

		public int ToimialaId { get; set; }

		public string Kuvaus { get; set; }

		public int? YhdistysId { get; set; }

		public byte[] Kuva { get; set; }

		public string KuvaUrl { get; set; }

		public string TarjoajanNimi { get; set; }

		public int? Jarjestys { get; set; }

		public JasenetuTyyppi Tyyppi { get; set; }

		public string Url { get; set; }

		public bool OnkoEtujaMerkitty { get; set; }

		public int? KayttoKertoja { get; set; }
	}
}
