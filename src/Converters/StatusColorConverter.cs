using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZensaVik.Converters
{
    /// <summary>
    /// The colour of a status badge, in any case: lecture attendance (Pending, Done), applications
    /// (Approved, Pending, Rejected) and support tickets (Open, Closed).
    /// </summary>
    public class StatusColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value?.ToString().ToLower())
            {
                case "done":
                case "approved":
                    return Color.FromHex("#87c389");
                case "pending":
                    return Color.FromHex("#cc6f95");
                case "rejected":
                    return Color.FromHex("#e57373");
                case "open":
                    return Color.FromHex("#f0a04b");
                case "closed":
                    return Color.FromHex("#9e9e9e");
                default:
                    return Color.Gray;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
