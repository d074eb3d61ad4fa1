/*
 * A key/value string pair owned through TahoId. Its nullable Id stays null until something sets
 * it.
 */
namespace KiltaMobiili.BLL
{
	public class FieldValue
	{
		public virtual int? Id { get; set; }

		public string Key { get; set; }

		public string Value { get; set; }

		public int TahoId { get; set; }

		public FieldValue()
		{
		}

		/// <summary>
		/// Fills key, value and owner id but leaves Id null.
		/// </summary>
		public FieldValue(string key, string value, int tahoId) : this()
		{
			Key = key;
			Value = value;
			TahoId = tahoId;
		}
	}
}
