/*
 * Declares a nested type for one day's attendance row. Every field, including times and durations,
 * is a plain settable string, so the type does no parsing, formatting or validation of its values.
 */
using Syncfusion.XForms.ComboBox;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZensaVik.Views
{
    public partial class HRMS_Employee_Monthly_Attendance : ContentPage
    {
        public class Attendance
        {
            public string Date { get; set; }
            public string In_Time { get; set; }
            public string Out_Time { get; set; }
            /// <summary>
            /// Kept as text like the time fields, so any sum or comparison of hours must parse it
            /// first.
            /// </summary>
            public string Total_Hours { get; set; }
            public string Status { get; set; }
            public string Late_By { get; set; }
            public string Early_Go_By { get; set; }
        }
    }
}
