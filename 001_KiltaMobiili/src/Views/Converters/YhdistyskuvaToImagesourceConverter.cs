using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace KiltaMobiili.Views.Converters
{
	/// <summary>
	/// Muuntaa yhdistyskuvan tavut (byte[]) kuvalähteeksi; tyhjä tai puuttuva kuva antaa null.
	/// </summary>
	public class YhdistyskuvaToImagesourceConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is byte[] kuva && kuva.Length > 0)
			{
				return ImageSource.FromStream(() => new MemoryStream(kuva));
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
