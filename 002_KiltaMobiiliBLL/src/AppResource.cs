/*
 * A key/value record with an optional description and a nullable Id. ToString turns it into one
 * display line.
 */
namespace KiltaMobiili.BLL
{
	public class AppResource
	{
		public virtual int? Id { get; set; }

		public string Key { get; set; }

		public string Value { get; set; }

		public string Description { get; set; }

		public AppResource()
		{
		}

		/// <summary>
		/// Chains to the parameterless constructor. Description defaults to empty, and ToString
		/// then leaves it out.
		/// </summary>
		public AppResource(string key, string value, string description = "") : this()
		{
			Key = key;
			Value = value;
			Description = description;
		}

		/// <summary>
		/// Joins the parts with " : ". Key "a" and Value "b" give "a : b", and adding Description
		/// "c" gives "a : b : c".
		/// </summary>
		public override string ToString()
		{
			string text = Key + " : " + Value;
			if (!string.IsNullOrEmpty(Description))
			{
				text = text + " : " + Description;
			}
			return text;
		}
	}
}
