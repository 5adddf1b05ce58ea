using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZensaVik.Converters
{
    /// <summary>
    /// A number of days (Numberof_Days, decimal?) to its unit: "Day" up to one day, "Days" above.
    /// </summary>
    public class NoOfDaysConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is decimal days && days > 1 ? "Days" : "Day";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
