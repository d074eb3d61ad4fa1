/*
 * Formats a bound value as a two-decimal amount followed by a euro sign, one way only.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Xamarin.Forms;

namespace KiltaMobiili.Views.Converters
{
	public class CurrencyFormatConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			Debug.WriteLine("Currency converter orig value:" + value?.ToString());
			double theValue;
			try
			{
				var valueString = value?.ToString() ?? "";
				// Parses with the current culture; null becomes an empty string, which throws and
				// falls back to 0.
				theValue = double.Parse(valueString);
			} catch (Exception)
			{
				theValue = 0;
			}

			Debug.WriteLine("Currency converter parsed value:" + theValue.ToString());

			// The invariant culture forces a dot separator, e.g. 3.456 gives "3.46", returned as
			// "3.46 €".
			var ret = theValue.ToString("0.00", CultureInfo.InvariantCulture);
			Debug.WriteLine("Currency converter formatted value:" + ret);
			return ret + " €";
		}
	
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
