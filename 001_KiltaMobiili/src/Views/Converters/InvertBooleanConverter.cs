/*
 * Negates a bound bool one way only; null or a non-bool value yields false rather than an error.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace KiltaMobiili.Views.Converters
{
	public class InvertBooleanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var tmp = false;
			if (value is bool)
			{
				var val = (bool)value;
				tmp = !val;
			}
			return tmp;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
