/*
 * Each static property builds a new Kieli pairing a language code with a default region code, and
 * because the constructor is private, only these properties create instances.
 */
namespace KiltaMobiili.Language {
	public class Kieli {
		private Kieli(string value, string defaultRegion) {
			Value = value;
			DefaultRegion = defaultRegion;
		}

		public string Value { get; set; }

		public string DefaultRegion { get; set; }

		public static Kieli Undefined {
			get { return new Kieli("undefined", "undefined"); }
		}

		public static Kieli Suomi {
			get { return new Kieli("fi", "FI"); }
		}

		public static Kieli Ruotsi {
			get { return new Kieli("sv", "SE"); }
		}

		public static Kieli Englanti {
			get { return new Kieli("en", "US"); }
		}
	}
}
