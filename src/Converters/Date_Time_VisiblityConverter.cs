using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZensaVik.Converters
{
    /// <summary>
    /// The to-date (To_Date_String) to the visibility of the "to" part: shown only when it differs
    /// from the text of the from-date label passed as the parameter.
    /// </summary>
    public class Date_Time_VisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as string) != (parameter as Label)?.Text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
