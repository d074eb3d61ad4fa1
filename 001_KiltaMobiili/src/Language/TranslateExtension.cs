/*
 * A XAML markup extension that looks up Value through LanguageManager and can change the result's
 * case. Format "upper" or "lower" is matched case-insensitively, and any other Format leaves the
 * text unchanged.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;

namespace KiltaMobiili.Language
{
	[ContentProperty("Value")]
	public class TranslateExtension : IMarkupExtension
	{
		public string Value { get; set; }
		public string Format { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			if (Value == null)
			{
				// A missing key gives null without calling LanguageManager.
				return null;
			}

			string translatedValue = LanguageManager.GetValue(Value);

			if (!string.IsNullOrEmpty(Format))
			{ 
				translatedValue = FormatValue(translatedValue, Format);
			}

			return translatedValue;
		}

		string FormatValue(string value, string formatCode)
		{
			switch (formatCode.ToLower())
			{
				case "upper":
					return value.ToUpper();
				case "lower":
					return value.ToLower();
				default:
					return value;
			}
		}
	}
}
