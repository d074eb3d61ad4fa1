/*
 * Maps a date to a bool visibility: null or a date after today yields the parameter's bool,
 * anything else its inverse.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace KiltaMobiili.Views.Converters
{
	public class DateTimeToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var showFutureItem = false;
			// A missing or unparseable parameter leaves false, since TryParse writes false on
			// failure.
			if (parameter != null && parameter is string && bool.TryParse((string)parameter, out showFutureItem))
			{ }
			// Today is midnight, so a time later today also counts as future.
			if (value == null || (value is DateTime && (DateTime)value > DateTime.Today))
			{
				return showFutureItem;
			} else
			{
				return !showFutureItem;
			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
