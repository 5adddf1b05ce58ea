/*
 * Runs a leave-application page. The constructor fills the leave-type picker from a fixed list and
 * shows today's date on both date buttons. Tapping a button opens its Syncfusion date picker, and
 * confirming a date writes it back to that button's text.
 */
using Syncfusion.XForms.Pickers;
using DateChangedEventArgs = Syncfusion.XForms.Pickers.DateChangedEventArgs;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ZensaVik.Views.Attendance_Student_Leave_Student;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Student_Apply_Leave : ContentPage
    {

        /// <summary>
        /// Three fixed choices that become the leave-type picker's data source.
        /// </summary>
        public List<Leave_Type_Details> _Leave_Type_Details = new List<Leave_Type_Details>
        {
            new Leave_Type_Details
            {
                Name= "Sick Leave"

            }, new Leave_Type_Details
            {
                Name= "Casual Leave"

            }, new Leave_Type_Details
            {
                Name= "Other"

            }

        };
        public Attendance_Student_Apply_Leave()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the named controls from the XAML.
            LeaveType_Picker.DataSource = _Leave_Type_Details;

            // Uses local time, and the month abbreviation follows the current culture.
            FromDate_PickerButton.Text = DateTime.Now.ToString("dd-MMM-yyyy");
            ToDate_PickerButton.Text = DateTime.Now.ToString("dd-MMM-yyyy");
        }

        private void From_Date_Picker(object sender, EventArgs e)
        {
            FromDatePicker.IsOpen = true;
        }

        private void To_Date_Picker(object sender, EventArgs e)
        {
            ToDatePicker.IsOpen = true;
        }

        private void FromDatePicker_OkButtonClicked(object sender, DateChangedEventArgs e)
        {
            // Only the button text changes here. The chosen date itself stays in the picker.
            FromDate_PickerButton.Text = string.Format("{0:dd-MMM-yyyy}", e.NewValue);
        }

        private void ToDatePicker_OkButtonClicked(object sender, DateChangedEventArgs e)
        {
            ToDate_PickerButton.Text = string.Format("{0:dd-MMM-yyyy}", e.NewValue);
        }
    }
}
