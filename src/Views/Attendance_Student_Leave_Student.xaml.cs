/*
 * Shows a student's leave summary from two hard-coded in-memory lists, both bound once in the
 * constructor. Per-type leave counts fill a carousel and past applications fill a list view. The
 * add button opens a separate page for applying for leave, and nothing here reads back what that
 * page submits.
 */
using Syncfusion.SfChart.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Student_Leave_Student : ContentPage
    {
        /// <summary>
        /// Counts for one leave category. Balance is stored, not computed, and each sample row
        /// keeps it equal to Assigned minus Availed, for example 8 - 3 = 5.
        /// </summary>
        public class Leave_Type_Details
        {
            public string Name { get; set; }
            public int Availed { get; set; }
            public int Assigned { get; set; }
            public int Balance { get; set; }
        }

        /// <summary>
        /// One submitted application. Every field, the dates included, is display text, so nothing
        /// here parses or orders the dates.
        /// </summary>
        public class Applied_Leave_Status
        {
            public string Application_Date { get; set; }
            public string From_Date { get; set; }
            public string To_Date { get; set; }
            public string Leave_Reason { get; set; }
            public string Leave_Type { get; set; }
            public string Status { get; set; }
        }
        public List<Leave_Type_Details> _Leave_Type_Details = new List<Leave_Type_Details>()
        {
            new Leave_Type_Details(){Name="Sick Leave",  Assigned=8, Availed=3, Balance=5},
            new Leave_Type_Details(){Name="Casual Leave", Assigned=10, Availed=5, Balance=5},
            new Leave_Type_Details(){Name="Other", Assigned=12, Availed=2, Balance=10},
        };

        public List<Applied_Leave_Status> _Applied_Leave_Status = new List<Applied_Leave_Status>()
        {
            new Applied_Leave_Status()
                {Application_Date="2 Feb, 2022", 
                From_Date="3 Feb, 2022", To_Date="5 Feb, 2022", Leave_Reason="Having fever from last night",
                Leave_Type="Sick Leave", Status="Approved"},

            new Applied_Leave_Status()
                {Application_Date="3 Feb, 2022",
                From_Date="4 Feb, 2022", To_Date="5 Feb, 2022", Leave_Reason="Taking casual leave due to days of mourning for the death of a relative",
                Leave_Type="Casual Leave", Status="Pending"},

            new Applied_Leave_Status()
                {Application_Date="4 Feb, 2022",
                From_Date="4 Feb, 2022", To_Date="7 Feb, 2022", Leave_Reason="Having cold from last night",
                Leave_Type="Sick Leave", Status="Approved"},

            new Applied_Leave_Status()
                {Application_Date="4 Feb, 2022",
                From_Date="7 Feb, 2022", To_Date="7 Feb, 2022", Leave_Reason="Need to attend wedding ceremony",
                Leave_Type="Sick Leave", Status="Rejected"},
        };

        public Attendance_Student_Leave_Student ()
		{
			// Must run first, because it creates the named carousel and list view that are
			// assigned below.
			InitializeComponent ();
            // ToList hands each view a copy, so later changes to the field lists do not reach the
            // screen unless ItemsSource is set again.
            Carousel_Leave_Type_Info.ItemsSource = _Leave_Type_Details.ToList();
            ListView_Applied_Leave_Status.ItemsSource = _Applied_Leave_Status.ToList();
        }

        private void AddButton_Clicked(object sender, EventArgs e)
        {
            // PushAsync needs this page to sit inside a NavigationPage, and the new page goes on
            // top of the stack.
            Navigation.PushAsync(new Attendance_Student_Apply_Leave());
        }
    }
}
