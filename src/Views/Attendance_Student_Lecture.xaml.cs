/*
 * Fetches a user's timetable lectures for the current day and academic year from the web API and
 * shows them in a list. Tapping a lecture opens the bulk attendance page for that lecture's
 * timetable ID. The constructor starts the load without waiting for it, so the list fills in after
 * the page is built.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using ZensaVik.ViewModels;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Student_Lecture : ContentPage
    {
        public Attendance_Student_Lecture(int? User_Id, long? AY_ID)
        {
            InitializeComponent();

            // GetTimeTableInfo is async void, so the constructor returns before the request
            // finishes.
            GetTimeTableInfo(User_Id, AY_ID);
        }

        public async void GetTimeTableInfo(int? User_Id, long? AY_ID)
        {
            // Every request sends the current day.
            String ddate = DateTime.Now.ToString("yyyy-MM-dd");

            try
            {
                var client = new HttpClient();
                // A null User_Id or AY_ID becomes an empty query value, because string
                // concatenation turns null into "".
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_TimeTable/GetFacultyTimeTable?User_ID=" + User_Id + "&AY_ID=" + AY_ID + "&Date=" + ddate);
                // The body is read whatever the status code, so an error page fails to deserialize
                // and ends up in the catch below.
                var jsonResult = response.Content.ReadAsStringAsync().Result;

                List<Custom_Lecture_Wise_Attendance_Summary> lectures = new List<Custom_Lecture_Wise_Attendance_Summary>();
                lectures = JsonConvert.DeserializeObject<List<Custom_Lecture_Wise_Attendance_Summary>>(jsonResult).ToList();

                lst_Lectures.ItemsSource = lectures.ToList();
            }
            catch (Exception)
            {
                // Every exception, including a parse failure, shows this same connection message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        private async void lst_Lectures_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Custom_Lecture_Wise_Attendance_Summary timetable = e.Item as Custom_Lecture_Wise_Attendance_Summary;

            // Time_Table_ID is converted with Convert.ToInt32 because the next page takes an int.
            await Navigation.PushAsync(new Attendance_Student_Lecture_Bulk(Convert.ToInt32(timetable.Time_Table_ID), ""));
        }
    }
}
