/*
 * Shows a faculty member's lectures for one day, fetched from the timetable API, and marks each
 * one Pending or Done according to its attendance entry count. The constructor loads today's
 * lectures, and choosing a date in the Syncfusion picker reloads the list for that date, using ids
 * read from Application.Current.Properties. Tapping a lecture that is not Done opens the bulk
 * attendance page for it. The back button opens the Modules page modally instead of popping this
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace ZensaVik.Views
{
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class Attendance_Faculty : global::Xamarin.Forms.ContentPage
	{
		public Attendance_Faculty(Nullable<int> User_Id,Nullable<long> AY_ID)
		{
			InitializeComponent();
            this.Date_PickerButton.Text = DateTime.Now.ToString("dddd, dd MMM yyyy");
            // GetTimeTableInfo is async void, so the constructor returns before the request
            // completes and the list fills in later.
            GetTimeTableInfo(User_Id,AY_ID);
        }
        public async void GetTimeTableInfo(Nullable<int> User_Id, Nullable<long> AY_ID)
        {
            // Month and day are not zero-padded, so single-digit values go into the query as one
            // digit.
            string DateValue = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day;
            try
            {
                var client = new System.Net.Http.HttpClient(); 
                string Parameters = App.ApiUrl + "API/MobileApp_Api_TimeTable/GetFacultyTimeTable?User_ID=" + User_Id + "&AY_ID=" + AY_ID + "&Date=" + DateValue; 
                var responseValue = await client.GetAsync(Parameters); 
                // The status code is not checked, so any response body reaches the deserializer. A
                // body that cannot be turned into a list throws, and the catch below handles it.
                var Result_Content = responseValue.Content.ReadAsStringAsync().Result; 
                List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary> Data = new List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>(); 
                Data = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>>(Result_Content).ToList();
                // A count of zero gives Pending with the pink colour, and a positive count gives
                // Done with the green one. A negative count matches neither loop and leaves both
                // fields as they were.
                foreach (var list in Data.Where(a => a.Attendance_Lecture_Entry_Count == 0))
                {
                    list.Status_Color = "#cc6f95";
                    list.Status = "Pending";
                }
                foreach (var list in Data.Where(a => a.Attendance_Lecture_Entry_Count > 0))
                {
                    list.Status_Color = "#87c389";
                    list.Status = "Done";
                }
                TimeTableInfo_Faculty.ItemsSource = Data.ToList();
            }
            catch (Exception)
            {
                // Every exception, including a parse failure, shows this same connection message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        private void Date_PickerButton_Clicked(object sender, EventArgs e)
        {
            // Opening the picker lets its OK button raise DatePicker_OkButtonClicked, which
            // reloads the list.
            this.DatePicker.IsOpen = true;
        }
        private async void DatePicker_OkButtonClicked(object sender, Syncfusion.XForms.Pickers.DateChangedEventArgs e)
        {
            Date_PickerButton.Text = string.Format("{0:dddd, dd MMM yyyy}",e.NewValue);
            // These property reads sit outside the try, so a missing key is not handled by the
            // catch below.
            Nullable<long> User_ID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["User_Id"]);
            Nullable<long> AY_ID = Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["AY_ID"]);
            Nullable<long> Role_ID = Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Role_ID"]);
            Nullable<long> Inst_ID = Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Inst_ID"]);
            // The query date comes from the picker's Date property rather than e.NewValue, and it
            // uses the same unpadded year-month-day form as GetTimeTableInfo.
            string DateValue = DatePicker.Date.Year + "-" + DatePicker.Date.Month + "-" + DatePicker.Date.Day;
            try
            {
                var client = new System.Net.Http.HttpClient();
                string Parameters = App.ApiUrl + "API/MobileApp_Api_TimeTable/GetFacultyTimeTable?User_ID=" + User_ID + "&AY_ID=" + AY_ID + "&Date=" + DateValue;
                var responseValue = await client.GetAsync(Parameters);
                var Result_Content = responseValue.Content.ReadAsStringAsync().Result;
                List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary> Data = new List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>();
                Data = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>>(Result_Content).ToList();
                foreach (var list in Data.Where(a => a.Attendance_Lecture_Entry_Count == 0))
                {
                    list.Status_Color = "#cc6f95";
                    list.Status = "Pending";
                }
                foreach (var list in Data.Where(a => a.Attendance_Lecture_Entry_Count > 0))
                {
                    list.Status_Color = "#87c389";
                    list.Status = "Done";
                }
                TimeTableInfo_Faculty.ItemsSource = Data.ToList();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        private void TimeTableInfo_Faculty_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var lecture = e.ItemData as ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary;
            string Header = lecture.Subject_Name + " " + string.Format("{0:dd MMM yyyy}", lecture.Date_String);
            // The comparison ignores case. A lecture marked Done ignores the tap, so attendance is
            // only opened for pending lectures.
            if(lecture.Status.ToLower() != "done")
                this.Navigation.PushAsync(new Attendance_Student_Lecture_Bulk(Convert.ToInt32(lecture.Time_Table_ID), Header));
        }
        protected override bool OnBackButtonPressed()
        {
            var mdp = new Modules(Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(mdp, false);
            NavigationPage.SetHasNavigationBar(mdp, false);
            Navigation.PushModalAsync(mdp);
            // Returning true cancels the default back navigation. The Modules page, built from the
            // stored Role_ID, is shown modally instead.
            return true;
        }
	}
}
