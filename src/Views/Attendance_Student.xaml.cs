/*
 * A Xamarin.Forms page that asks a web API for one student's lecture attendance on the day chosen
 * in the Date picker and shows it in the AttendanceInfo list. The constructor loads the data with
 * the user and academic year it is given. Picking a new date reloads it, reading the user, year
 * and role from Application.Current.Properties. Each record's status is reduced to one letter and
 * given a background colour before it is bound. The back button opens the Modules page modally
 * instead of going back.
 */
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Student : ContentPage
    {
        /// <summary>
        /// Read once, when the page is built, so the constructor's request uses the URL the App
        /// held at that moment.
        /// </summary>
        string MainAPI = App.ApiUrl;
        public Attendance_Student(int? User_Id, long? AY_ID)
        {
            InitializeComponent();
            GetStudentAttendanceInfo(User_Id,AY_ID);
        }

        public async void GetStudentAttendanceInfo(int? User_Id, long? AY_ID)
        {
            // Builds year-month-day without zero padding, so a month of 3 and a day of 5 give a
            // date ending in -3-5.
            string current_date = Convert.ToDateTime(Date.Date).Year.ToString() + "-" + Convert.ToDateTime(Date.Date).Month.ToString() + "-" + Convert.ToDateTime(Date.Date).Day.ToString();
            // Read before the try block, so a missing Role_ID key is not turned into the
            // connection alert.
            long? Role_ID = Convert.ToInt64(Application.Current.Properties["Role_ID"]);
            NavigationPage.SetHasNavigationBar(this, false);
            try
            {
                HttpClient attendance = new HttpClient();
                string AttendanceLink = MainAPI + "/API/MobileApp_Api_Attendance/Get_Student_Lecture_Attendance?Role_ID=" + Role_ID + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Date=" + current_date;
                var finalresult = await attendance.GetAsync(AttendanceLink);
                // The body must be a JSON array; any failure in the request or in parsing ends in
                // the single catch below.
                var jsonresult = finalresult.Content.ReadAsStringAsync().Result;
                List<Custom_Lecture_Wise_Attendance_Summary_Student> Student_Attendance = new List<Custom_Lecture_Wise_Attendance_Summary_Student>();
                Student_Attendance = JsonConvert.DeserializeObject<List<Custom_Lecture_Wise_Attendance_Summary_Student>>(jsonresult).ToList();
                // When the list is empty the date label keeps its previous text, but the empty
                // list is still bound below and clears the rows.
                if (Student_Attendance.Count() > 0)
                {
                    // The label shows the first record's Date_String, so every record is taken to
                    // belong to the same day.
                    lblGetTodayDate.Text = Student_Attendance.First().Date_String;
                    // The three passes map "NA" to N with gray, "P" or "Present" to P with green,
                    // and "A" or "Absent" to A with red. No rewritten status matches a later
                    // filter, so their order does not change the result. Any other status keeps
                    // the colour it came with.
                    foreach(Custom_Lecture_Wise_Attendance_Summary_Student NA in Student_Attendance.Where(a => a.Status == "NA"))
                    {
                        NA.BG_Color = "Gray";
                        NA.Status = "N";
                    }

                    foreach (Custom_Lecture_Wise_Attendance_Summary_Student P in Student_Attendance.Where(a => a.Status == "P" || a.Status == "Present"))
                    {
                        P.BG_Color = "Green";
                        P.Status = "P";
                    }

                    foreach (Custom_Lecture_Wise_Attendance_Summary_Student A in Student_Attendance.Where(a => a.Status == "A" || a.Status == "Absent"))
                    {
                        A.BG_Color = "Red";
                        A.Status = "A";
                    }
                }   
                AttendanceInfo.ItemsSource = Student_Attendance;
            }
            catch (Exception)
            {
                // Every exception shows this same message, including errors from reading or
                // parsing the reply.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        /// <summary>
        /// Repeats the constructor's load for the newly picked date, but takes the user and
        /// academic year from the stored application properties rather than from parameters.
        /// </summary>
        public async void Date_DateSelected(object sender, DateChangedEventArgs e)
        {
            string current_date = Convert.ToDateTime(Date.Date).Year.ToString() + "-" + Convert.ToDateTime(Date.Date).Month.ToString() + "-" + Convert.ToDateTime(Date.Date).Day.ToString();
            int? User_Id = Convert.ToInt32(Application.Current.Properties["User_Id"]);
            long? AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
            long? Role_ID = Convert.ToInt64(Application.Current.Properties["Role_ID"]);
            long? Inst_Id = Convert.ToInt64(Application.Current.Properties["Inst_ID"]);
            NavigationPage.SetHasNavigationBar(this, false);
            try
            {
                HttpClient attendance = new HttpClient();
                string AttendanceLink = App.ApiUrl + "API/MobileApp_Api_Attendance/Get_Student_Lecture_Attendance?Role_ID=" + Role_ID + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Date=" + current_date;
                var finalresult = await attendance.GetAsync(AttendanceLink);
                var jsonresult = finalresult.Content.ReadAsStringAsync().Result;
                List<Custom_Lecture_Wise_Attendance_Summary_Student> Student_Attendance = new List<Custom_Lecture_Wise_Attendance_Summary_Student>();
                Student_Attendance = JsonConvert.DeserializeObject<List<Custom_Lecture_Wise_Attendance_Summary_Student>>(jsonresult).ToList();
                if (Student_Attendance.Count() > 0)
                {
                    lblGetTodayDate.Text = Student_Attendance.First().Date_String;
                    foreach (Custom_Lecture_Wise_Attendance_Summary_Student NA in Student_Attendance.Where(a => a.Status == "NA"))
                    {
                        NA.BG_Color = "Gray";
                        NA.Status = "N";
                    }

                    foreach (Custom_Lecture_Wise_Attendance_Summary_Student P in Student_Attendance.Where(a => a.Status == "P" || a.Status == "Present"))
                    {
                        P.BG_Color = "Green";
                        P.Status = "P";
                    }

                    foreach (Custom_Lecture_Wise_Attendance_Summary_Student A in Student_Attendance.Where(a => a.Status == "A" || a.Status=="Absent"))
                    {
                        A.BG_Color = "Red";
                        A.Status = "A";
                    }
                }
                AttendanceInfo.ItemsSource = Student_Attendance;
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        /// <summary>
        /// Returning true consumes the back press, so the page is not popped. The Modules page is
        /// pushed modally without awaiting the push, and its navigation bar and back button are
        /// hidden.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Modules page = new Modules(Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(page, false);
            NavigationPage.SetHasNavigationBar(page, false);
            Navigation.PushModalAsync(page);
            return true;
        }
    }
}
