using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZensaVik.Converters
{
    /// <summary>
    /// A leave type's balance (Balanced, decimal?) to the visibility of its "+" button: shown only
    /// while some leave is left.
    /// </summary>
    public class BalancedLeavesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is decimal balanced && balanced > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
