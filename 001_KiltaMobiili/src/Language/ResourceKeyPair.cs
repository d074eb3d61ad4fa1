/*
 * Holds one translation key and its text as a mutable pair, both set by the constructor.
 */
namespace KiltaMobiili.Language
{
    public class ResourceKeyPair
    {
		public ResourceKeyPair(string key, string value)
		{
			Key = key;
			Value = value;
		}

		public string Key { get; set; }
		public string Value { get; set; }
	}
}
