/*
 * A string key/value pair. The two-argument constructor fills both, while the parameterless one
 * leaves both null.
 */
namespace KiltaMobiili.BLL
{
	public class LocalDataItem
	{
		public virtual string Key { get; set; }

		public string Value { get; set; }

		public LocalDataItem()
		{
		}

		public LocalDataItem(string key, string value) : this()
		{
			Key = key;
			Value = value;
		}
	}
}
