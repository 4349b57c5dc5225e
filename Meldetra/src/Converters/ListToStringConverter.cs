/*
 * Joins a bound List<string> into one string, for example ["a","b"] becomes "a, b"; any other
 * value, other list types included, gives null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Meldetra.Converters
{
	public class ListToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is List<string>)
			{
				return string.Join(", ", value as List<string>);
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
