/*
 * A plain data record that holds an integer Id and a name string.
 */
namespace KiltaMobiili.BLL
{
	public class Ammattinimike
	{
		public int Id { get; set; }

		public string Nimi { get; set; }
	}
}
