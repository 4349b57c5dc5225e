/*
 * Downloads the bytes at the bound value's string form with MeldetraWebClient and turns them into
 * an image; any failure, a null value included, gives Utils.GetEmptyImage's result.
 */
using Meldetra.Utilities;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Meldetra.Converters
{
	public class ImageConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			try
			{
				using (MeldetraWebClient webClient = new MeldetraWebClient())
				{
                    return Utils.GetBitmapImageFromBytes(webClient.DownloadData(value.ToString()));
				}
			}
			catch (Exception)
			{
                return Utils.GetEmptyImage();
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
            return null;
		}
	}
}
