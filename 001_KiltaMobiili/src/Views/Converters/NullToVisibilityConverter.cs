/*
 * Maps whether a value is present to a bool visibility: null or whitespace-only strings yield the
 * parameter's bool, other values its inverse.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace KiltaMobiili.Views.Converters
{
	public class NullToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var showIfNull = false;
			// With parameter "True", empty values show the element; a missing or unparseable
			// parameter means false.
			if (parameter != null && parameter is string && bool.TryParse((string)parameter, out showIfNull))
			{ }
			if (value == null || (value is string && string.IsNullOrWhiteSpace((string)value)))
			{
				return showIfNull;
			} else
			{
				return !showIfNull;
			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
