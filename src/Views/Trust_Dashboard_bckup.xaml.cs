/*
 * Loads the lecture-wise attendance summary for the date in the date picker from the trust API and
 * shows it in a list. The constructor and both event handlers call DailyProgressReport, which
 * builds the query, derives absent counts and display text, then binds the rows. The handlers read
 * the user and academic-year ids from Application.Current.Properties, so those keys must be set
 * before they fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using ZensaVik.Models;
using Syncfusion.SfChart.XForms;
using Syncfusion.XForms.ComboBox;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TabView;
using Plugin.Connectivity;


namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Trust_Dashboard_LectureWiseAttendance : ContentPage
    {
        public Trust_Dashboard_LectureWiseAttendance(int? User_ID, long? AY_ID)
        {
            InitializeComponent();


            // Every call in this class passes 0 as the institute id.
            DailyProgressReport(User_ID, AY_ID, 0);

        }

        private void GetInstWise(object sender, EventArgs e)
        {
            long AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
            int User_ID = Convert.ToInt32(Application.Current.Properties["User_Id"]);
            DailyProgressReport(User_ID, AY_ID, 0);
        }

        public async void DailyProgressReport(int? User_Id, long? AY_ID, long? Inst_ID)
        {
            if (Inst_ID == null)
            {
                Inst_ID = 0;
            }

            // Month and day are not zero-padded, so a month of 3 is sent as "-3-" rather than
            // "-03-".
            string Date_Value = Date.Date.Year.ToString() + "-"
                + Date.Date.Month.ToString() + "-"
                + Date.Date.Day.ToString();

            NavigationPage.SetHasNavigationBar(this, false);

            // Any failure in the request, the read or the deserialization lands in the catch and
            // is reported as a connection problem.
            try
            {
                HttpClient client = new HttpClient();
                var Url = App.ApiUrl + "API/MobileApp_Api_Trust/GetTimeTableDPR?User_ID=" + User_Id + "&AY_ID=" + AY_ID + "&Inst_ID=" + Inst_ID + "&Date=" + Date_Value;
                var content = await client.GetAsync(Url);
                var data = content.Content.ReadAsStringAsync().Result;
                var APIResult = JsonConvert.DeserializeObject<List<Custom_Lecture_Wise_Attendance_Summary>>(data).ToList();

                // Lectures with the most attendance entries come first.
                APIResult = APIResult.OrderByDescending(a => a.Attendance_Lecture_Entry_Count).ToList();



                foreach (Custom_Lecture_Wise_Attendance_Summary item in APIResult)
                {
                    // For example, 40 entries with 32 present gives 8 absent.
                    item.Total_Absent = item.Attendance_Lecture_Entry_Count - item.Present_Count_Lecture;
                    item.Time_String = item.From_Time_String + "-" + item.To_Time_String;
                    if (item.Class_Batch_Name != null)
                    {
                        // Each call deserializes fresh objects, so the batch name is appended only
                        // once per row.
                        item.Subject_Name = item.Subject_Name + " | " + item.Class_Batch_Name;
                    }

                    if (item.ColorScheme_SubjectType == null)
                    {
                        item.ColorScheme_SubjectType = "green";
                    }
                }

                if (APIResult.Count() > 0)
                {
                    // The header takes the date from the first row after sorting; when no rows
                    // come back it keeps its old text while the list is emptied.
                    DateShowing.Text = APIResult.First().Date_String;
                }
                AttendanceList.ItemsSource = APIResult;
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            var _modulepage = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(_modulepage, false);
            NavigationPage.SetHasNavigationBar(_modulepage, false);
            Navigation.PushModalAsync(_modulepage);
            // Returning true stops the default back navigation, because the modules page has
            // already been pushed.
            return true;
        }

        public async void Date_DateSelected(object sender, DateChangedEventArgs e)
        {
            long AY_ID = Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["AY_ID"]);
            int User_Id = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["User_Id"]);
            long Inst_ID = 0;

            // DailyProgressReport reads the picker itself, so the newly selected date is the one
            // sent.
            DailyProgressReport(User_Id, AY_ID, Inst_ID);
        }
    }
}
