/*
 * Lists the live lectures a user can join for an academic year and opens a lecture's meeting link
 * once the join has been recorded. The constructor loads the list at once and binds it to
 * LiveZensaVikMeet. The join handler reads the lecture from the pressed button and calls the API
 * before opening the link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using ZensaVik.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZensaVik_Meet_Student : ContentPage
    {
        public ZensaVik_Meet_Student(int? User_Id, long? AY_ID)
        {
            InitializeComponent();
            GetLiveLectures(User_Id, AY_ID);
        }
        /// <summary>
        /// A null User_Id or AY_ID falls back to the value saved in the application properties. If
        /// the request or parsing fails, a connection alert is shown and the list keeps its
        /// previous items.
        /// </summary>
        public async void GetLiveLectures(int? User_Id, long? AY_ID)
        {
            if (User_Id == null)
                User_Id = Convert.ToInt32(Application.Current.Properties["User_Id"]);
            if (AY_ID == null)
                AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);

            NavigationPage.SetHasNavigationBar(this, false);
            try
            {
                HttpClient Client = new HttpClient();
                string API_Url = App.ApiUrl + "API/MobileApp_Api_ZensaVik_Meet_Student/GetLiveLEcturesToJoin?User_ID=" + User_Id + "&AY_ID=" + AY_ID;
                List<Custom_Live_Lecture_Details> liveLectures = JsonConvert.DeserializeObject<List<Custom_Live_Lecture_Details>>((await Client.GetAsync(API_Url)).Content.ReadAsStringAsync().Result).ToList();
                LiveZensaVikMeet.ItemsSource = liveLectures;
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        public async void JoinZensaVikMeet(object sender, EventArgs e)
        {
            int User_Id = Convert.ToInt32(Application.Current.Properties["User_Id"]);
            HttpClient Client = new HttpClient();
            // The button's CommandParameter must hold the lecture item for this cast to succeed.
            Custom_Live_Lecture_Details meeting = (Custom_Live_Lecture_Details)((Button)sender).CommandParameter;
            string MeetingLink = meeting.MeetingLink;

            // A null or empty link skips the API call, so no join is recorded for that lecture.
            if (MeetingLink != "" && MeetingLink!=null)
            {
                try
                {
                    string API_Url = App.ApiUrl + "API/MobileApp_Api_ZensaVik_Meet_Student/StudentJoined?User_ID=" + User_Id + "&Time_Table_ID=" + meeting.Time_Table_ID;
                    string SubmitStatus = (await Client.GetAsync(API_Url)).Content.ReadAsStringAsync().Result;
                    var Attendance_Result = JsonConvert.DeserializeObject<int>(SubmitStatus);
                    // The API returns an integer, and only a positive value opens the link. For
                    // example, 0 shows the alert instead.
                    if (Attendance_Result > 0)
                    {
                        Device.OpenUri(new Uri(MeetingLink));
                    }
                    else
                    {
                        DisplayAlert("Sorry!", "This action cannot be completed", "OK");
                    }

                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Returning true stops the default back navigation. Instead, a modules page for the stored
        /// role is pushed modally with its bar hidden.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            long RoleID = Convert.ToInt64(Application.Current.Properties["Role_ID"]);
            var MdPg = new Modules(RoleID);
            NavigationPage.SetHasBackButton(MdPg, false);
            NavigationPage.SetHasNavigationBar(MdPg, false);
            Navigation.PushModalAsync(MdPg);
            return true;
        }

    }
}
