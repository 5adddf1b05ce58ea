/*
 * Shows a student's lessons for a chosen date and a summary of the next day's lessons. The
 * constructor loads data for the user and academic year it is given, and the date picker handler
 * reloads it using ids stored in Application.Current.Properties. Both load paths fetch a JSON list
 * of lecture rows from the timetable API for the picker's date and split it on the Today_Tomorrow
 * field. "Today" rows fill the list view and date label. "Tomorrow" rows fill the first-lecture
 * label and three charts counting total, theory and practical lessons. The hardware back button
 * opens a Modules page modally instead of popping this page.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeTable_Student : ContentPage
    {
        /// <summary>
        /// One chart item: x is the category label and y the lesson count shown for it.
        /// </summary>
        public class Timetable_Summary
        {
            public string x { get; set; }
            public int? y { get; set; }
            public Timetable_Summary(string xValue,int? yValue)
            {
                x = xValue;
                y = yValue;
            }
        }
        public ObservableCollection<Timetable_Summary> pieTimetable_Summary { get; set; }
        public List<Custom_Lecture_Wise_Attendance_Summary_Student> obj { get; set; }
        /// <summary>
        /// InitializeComponent must run first, because GetTimeTableInfo reads the Date picker and
        /// writes named controls. GetTimeTableInfo is async void, so the constructor returns before
        /// the response arrives and the controls fill in later.
        /// </summary>
        public TimeTable_Student(int? User_Id, long? AY_ID)
        {
            InitializeComponent();

            GetTimeTableInfo(User_Id, AY_ID);

        }

        public async void GetTimeTableInfo(int? User_Id, long? AY_ID)
        {
            // The date is built without zero padding, so month 3, day 5 is sent as year-3-5.
            string current_date = Convert.ToDateTime(Date.Date).Year + "-" + Convert.ToDateTime(Date.Date).Month + "-" + Convert.ToDateTime(Date.Date).Day;
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            try
            {
                HttpClient client = new HttpClient();
                // Ids are concatenated into the query string as they are; a null User_Id or AY_ID
                // yields an empty parameter value.
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_TimeTable/GetTimeTable_StudentRole?User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Date=" + current_date);
                var result = response.Content.ReadAsStringAsync().Result;
                List<Custom_Lecture_Wise_Attendance_Summary_Student> obj = new List<Custom_Lecture_Wise_Attendance_Summary_Student>();
                // Any failure here, whether in the request, the read or the JSON parsing, lands in
                // the catch below, which shows the same connection message whatever the cause.
                obj = JsonConvert.DeserializeObject<List<Custom_Lecture_Wise_Attendance_Summary_Student>>(result).ToList();

                if (obj.Count() > 0)
                {
                    // Rows are sorted by Class_Name before filtering, and the "Today" match is
                    // exact and case-sensitive. The date label takes Date_String from the first
                    // row in that order.
                    var Today_Data = obj.OrderBy(a => a.Class_Name).ToList().Where(a => a.Today_Tomorrow == "Today").ToList();
                    // With no Today rows, the list and date label are left as they were.
                    if (Today_Data.Count() > 0)
                    {
                        TimeTableInfo_Student.ItemsSource = Today_Data;
                        lblGetTodayDate.Text = Today_Data.First().Date_String;
                    }
                    // Rows are ordered by time as text, character by character, so "09:30" comes
                    // before "10:15" and the first row is taken as the earliest lecture.
                    var Tomorrow_Data = obj.Where(a => a.Today_Tomorrow == "Tomorrow").ToList().OrderBy(a => a.From_Time_String).ToList();

                    // With no Tomorrow rows, none of the tomorrow labels or charts are touched.
                    if (Tomorrow_Data.Count() > 0)
                    {
                        var first = Tomorrow_Data.First();
                        lblFirstLectureTomorrow.Text = "First Lecture Tomorrow," + first.Subject_Name + " at " + first.From_Time_String;
                        lblGetTomorrowDate.Text = Tomorrow_Data.First().Date_String;
                        int? Total = Tomorrow_Data.Count();

                        // Theory accepts three spellings and Practical only one. Rows of any other
                        // type count only toward Total, so five rows made of 2 Lecture, 2
                        // Practical and 1 Tutorial give Total 5, Theory 2 and Practical 2.
                        int? Theory = Tomorrow_Data.Where(a => a.Schedule_Type == "Theory" || a.Schedule_Type == "Lecture" || a.Schedule_Type == "LECTURE").Count();
                        int? Practical = Tomorrow_Data.Where(a => a.Schedule_Type == "Practical").Count();


                        // Each chart is given a one-item collection, so it draws a single value.
                        // The number also appears in the label set beside it.
                        ObservableCollection<Timetable_Summary> chartData = new ObservableCollection<Timetable_Summary>() {
                             new Timetable_Summary("Total", Total)

                        };
                        Subject_Name_Tomorrow.Text = "Total/" + Total;
                        pieTimetable_Summary_Tomorrow.ItemsSource = chartData;

                        ObservableCollection<Timetable_Summary> chartData_1 = new ObservableCollection<Timetable_Summary>() {
                             new Timetable_Summary("Theory", Theory)

                        };
                        Subject_Name_Tomorrow_1.Text = "Theory/" + Theory;
                        pieTimetable_Summary_Tomorrow_1.ItemsSource = chartData_1;

                        ObservableCollection<Timetable_Summary> chartData_2 = new ObservableCollection<Timetable_Summary>() {
                             new Timetable_Summary("Practical/",Practical)
                        };
                        Subject_Name_Tomorrow_2.Text = "Practical/" + Practical;
                        pieTimetable_Summary_Tomorrow_2.ItemsSource = chartData_2;
                    }
                }
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }

        }


        /// <summary>
        /// Runs when the picker's date changes, so Date.Date already holds the new date. The stored
        /// ids must already be present in Application.Current.Properties, because these lookups sit
        /// outside the try block.
        /// </summary>
        public async void Date_DateSelected(object sender, DateChangedEventArgs e)
        {
            long? User_Id = 0;
            long? AY_ID = 0;
            long? Role_ID = 0;
            long? Inst_ID = 0;
            string current_date = Convert.ToDateTime(Date.Date).Year + "-" + Convert.ToDateTime(Date.Date).Month + "-" + Convert.ToDateTime(Date.Date).Day;
            User_Id = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["User_Id"]);
            AY_ID = Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["AY_ID"]);
            Role_ID = Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Role_ID"]);
            Inst_ID = Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Inst_ID"]);
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            try
            {
                HttpClient client = new HttpClient();
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_TimeTable/GetTimeTable_StudentRole?User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Date=" + current_date);
                var result = response.Content.ReadAsStringAsync().Result;
                List<Custom_Lecture_Wise_Attendance_Summary_Student> obj = new List<Custom_Lecture_Wise_Attendance_Summary_Student>();
                obj = JsonConvert.DeserializeObject<List<Custom_Lecture_Wise_Attendance_Summary_Student>>(result).ToList();

                // A day with no lessons shows an empty list under its own date, not the previous day's.
                TimeTableInfo_Student.ItemsSource = null;
                // Default label in day-abbreviated month-year form, used when the selected day has
                // no Today rows. Otherwise the server's Date_String replaces it below.
                lblGetTodayDate.Text = string.Format("{0:dd-MMM-yyyy}", Date.Date);
                if (obj.Count() > 0)
                {
                    var Today_Data = obj.ToList().OrderBy(a => a.Class_Name).ToList().Where(a => a.Today_Tomorrow == "Today").ToList();
                    if (Today_Data.Count() > 0)
                    {
                        TimeTableInfo_Student.ItemsSource = Today_Data;
                        lblGetTodayDate.Text = Today_Data.First().Date_String;
                    }
                    var Tomorrow_Data = obj.Where(a => a.Today_Tomorrow == "Tomorrow").ToList().OrderBy(a => a.From_Time_String).ToList();

                    // Unlike the today list, tomorrow's labels and charts are not reset before
                    // this check. A date with no Tomorrow rows therefore keeps the values from the
                    // previous load.
                    if (Tomorrow_Data.Count() > 0)
                    {
                        var first = Tomorrow_Data.First();
                        lblFirstLectureTomorrow.Text = "First Lecture Tomorrow," + first.Subject_Name + " at " + first.From_Time_String;
                        lblGetTomorrowDate.Text = Tomorrow_Data.First().Date_String;
                        int? Total = Tomorrow_Data.Count();

                        // Same counting rules as the constructor path: only the three theory
                        // spellings and the exact "Practical" value are counted apart from Total.
                        int? Theory = Tomorrow_Data.Where(a => a.Schedule_Type == "Theory" || a.Schedule_Type == "Lecture" || a.Schedule_Type == "LECTURE").Count();
                        int? Practical = Tomorrow_Data.Where(a => a.Schedule_Type == "Practical").Count();


                        ObservableCollection<Timetable_Summary> chartData = new ObservableCollection<Timetable_Summary>() {
                             new Timetable_Summary("Total", Total)

                        };
                        Subject_Name_Tomorrow.Text = "Total/" + Total;
                        pieTimetable_Summary_Tomorrow.ItemsSource = chartData;

                        ObservableCollection<Timetable_Summary> chartData_1 = new ObservableCollection<Timetable_Summary>() {
                             new Timetable_Summary("Theory", Theory)

                        };
                        Subject_Name_Tomorrow_1.Text = "Theory/" + Theory;
                        pieTimetable_Summary_Tomorrow_1.ItemsSource = chartData_1;

                        ObservableCollection<Timetable_Summary> chartData_2 = new ObservableCollection<Timetable_Summary>() {
                             new Timetable_Summary("Practical/",Practical)
                        };
                        Subject_Name_Tomorrow_2.Text = "Practical/" + Practical;
                        pieTimetable_Summary_Tomorrow_2.ItemsSource = chartData_2;
                    }
                }
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        /// <summary>
        /// Builds a Modules page for the stored Role_ID with its bars hidden and pushes it modally.
        /// Returning true stops the default back navigation. The push is not awaited, so the method
        /// returns at once.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Modules t = new Modules(Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(t, false);
            NavigationPage.SetHasNavigationBar(t, false);
            Navigation.PushModalAsync(t);
            return true;
        }
    }
}
