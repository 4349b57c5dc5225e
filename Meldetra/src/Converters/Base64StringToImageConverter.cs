/*
 * Turns a bound path to a text file holding base64 image text into an image, falling back to the
 * result of Utils.GetEmptyImage.
 */
using Meldetra.Utilities;
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace Meldetra.Converters
{
	public class Base64StringToImageConverter : IValueConverter
	{
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
            // Starting from the fallback image means a non-string value or a missing file also
            // returns it, never null.
            var image = Utils.GetEmptyImage();
			try
			{
                if(value is string && File.Exists(value as string))
                {
                    image = Utils.GetBitmapImageFromBase64String(File.ReadAllText(value as string));
                }
			}
			catch (Exception)
			{
                return Utils.GetEmptyImage();
			}
			return image;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
