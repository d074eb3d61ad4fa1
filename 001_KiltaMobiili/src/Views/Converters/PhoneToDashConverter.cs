/*
 * Shows "-" for a null, empty, whitespace-only or non-string value and passes other strings
 * through unchanged. ConvertBack throws, so the converter fits one-way bindings only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace KiltaMobiili.Views.Converters
{
	/// <summary>
	/// Näyttää puuttuvan puhelinnumeron viivana ("-").
	/// </summary>
	public class PhoneToDashConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var numero = value as string;
			return string.IsNullOrWhiteSpace(numero) ? "-" : numero;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
