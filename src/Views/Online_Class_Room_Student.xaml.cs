/*
 * Shows a student the lecture files for one user and academic year, and plays a chosen lecture in
 * an embedded video player. The constructor starts the fetch, and GetVideoLectures fills the
 * StudentLecture list when the response arrives. Each Play button passes its file name through
 * CommandParameter to PlayVideoLecture, which builds the file URL and starts the player. The
 * hardware back button opens the Modules page instead of returning to the previous page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using ZensaVik.Models;
using Newtonsoft.Json;
using System.Net.Http;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class Online_Class_Room_Student : ContentPage
	{
        /// <summary>
        /// Runs as async void from the constructor, so the page is shown first and the list fills
        /// in once the request finishes. Exceptions here are not observed by the caller, so they
        /// are caught here and shown in an alert.
        /// </summary>
        public async void GetVideoLectures(int? User_Id, long? AY_ID)
        {
            try
            {
                var httpClient = new HttpClient();
                // Parameters are concatenated into the query string, so a null User_Id or AY_ID is
                // sent as an empty value.
                var response = await httpClient.GetAsync(App.ApiUrl + "API/MobileApp_Api_Online_Class_Room/GetVideoLectures_Student?User_Id=" + User_Id + "&AY_ID=" + AY_ID + "");
                // The status code is not checked, so an error body goes straight to
                // deserialization, and any failure there ends in the alert below.
                var result = response.Content.ReadAsStringAsync().Result;
                var videolectures = new List<Custom_Online_Class_Room_Files>();
                // Newest lectures come first, for example a Date of the 5th ahead of the 3rd.
                var GetFiles = JsonConvert.DeserializeObject<List<Custom_Online_Class_Room_Files>>(result).ToList().OrderByDescending(a => a.Date).ToList();
                foreach (var lecture in GetFiles)
                {
                    // Every entry gets Active_Status "NO", whatever the server sent; all other
                    // listed fields are copied as received.
                    videolectures.Add(new Custom_Online_Class_Room_Files
                    {
                        Active_Status = "NO",
                        Class_Name = lecture.Class_Name,
                        Date = lecture.Date,
                        Date_String = lecture.Date_String,
                        Employee_Name = lecture.Employee_Name,
                        File_Count = lecture.File_Count,
                        File_Number=lecture.File_Number,
                        File_Upload = lecture.File_Upload,
                        Inst_FullName = lecture.Inst_FullName,
                        Lecture_No = lecture.Lecture_No,
                        Number=lecture.Number,
                        OC_Code = lecture.OC_Code,
                        OC_Lecture_File_ID=lecture.OC_Lecture_File_ID,
                        OC_Room_Lecture_ID=lecture.OC_Room_Lecture_ID,
                        Program_Name = lecture.Program_Name,
                        Subject_Name = lecture.Subject_Name,
                        Sub_Subject_ID=lecture.Sub_Subject_ID,
                        Topic_Covered = lecture.Topic_Covered
                    });
                }
                var GetFilesList = videolectures.ToList();
                StudentLecture.ItemsSource = GetFilesList;
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }



        public Online_Class_Room_Student (int? User_Id, long? AY_ID)
		{
			InitializeComponent ();
            // Not awaited, so InitializeComponent must run first for StudentLecture to exist when
            // the result is assigned.
            GetVideoLectures(User_Id, AY_ID);
        }

        void PlayVideoLecture(object sender, EventArgs e)
        {
            var User_Id = Convert.ToInt32(Application.Current.Properties["User_Id"]);
            var AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
            var obj = (Button)sender;
            var Video = obj.CommandParameter.ToString();
            // An empty file name plays nothing, and a button whose Text is not exactly "Play" is
            // ignored.
            if(Video != "")
            {
                if(obj.Text == "Play")
                {
                    // The address is the API base URL, then the
                    // Documents/Online_Class_Room_Lecture folder, then the file name from the
                    // button.
                    var uri = App.ApiUrl + "Documents/Online_Class_Room_Lecture/" + Video;
                    PlayMyLecture_Student.Source = FormsVideoLibrary.VideoSource.FromUri(uri);
                    PlayMyLecture_Student.Play();
                }

            }
           

        }

        protected override bool OnBackButtonPressed()
        {
            // The role is read from the stored application properties, and the Modules page is
            // shown modally without a back button or navigation bar.
            var m = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(m, (false));
            NavigationPage.SetHasNavigationBar(m, (false));
            Navigation.PushModalAsync(m);
            // Returning true consumes the back press, so this page is not popped as well.
            return true;
        }
    }
}
