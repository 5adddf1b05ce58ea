using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZensaVik.Converters
{
    /// <summary>
    /// True when the value holds something: not null and not an empty text.
    /// </summary>
    public class NullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
