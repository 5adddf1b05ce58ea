/*
 * Shows the students of one timetable entry so the user can mark absentees and saves that
 * attendance back to the web API. The constructor starts loading the student list from the API and
 * binds it to the list view. The submit handler first collects the GR numbers of checked students
 * into a comma-separated string, then posts it with the timetable ID and the stored user ID. On a
 * true reply the page closes; any other outcome shows a failure alert.
 */
using ZensaVik.Models;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Student_Lecture_Bulk : ContentPage
    {
        /// <summary>
        /// The load replaces this collection, and GetAbsentees reads whatever it holds when submit
        /// is pressed.
        /// </summary>
        public ObservableCollection<Student_Attendance_Details> Student_Attendance_Details = new ObservableCollection<Student_Attendance_Details>();
        private readonly int Time_Table_ID;
        public Attendance_Student_Lecture_Bulk(int Time_Table_ID,string Heading)
        {
            InitializeComponent();
            lblHeading.Text = Heading;
            this.Time_Table_ID = Time_Table_ID;
            // Not awaited, so the constructor returns before the list is filled.
            Get_Students_TimeTable(Time_Table_ID);
        }
        public async void Get_Students_TimeTable(int Time_Table_ID)
        {
            try
            {
                var httpClient = new HttpClient();
                var uri = App.ApiUrl + "API/MobileApp_Api_TimeTable/GetStudents_TimeTable?Time_Table_ID=" + Time_Table_ID;
                var response = await httpClient.GetAsync(uri);
                // The response is already awaited, so Result here only waits for the body to be
                // read.
                var jsonString = response.Content.ReadAsStringAsync();
                Student_Attendance_Details = new ObservableCollection<Student_Attendance_Details>();
                ObservableCollection<Student_Attendance_Details> list = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<Student_Attendance_Details>>(jsonString.Result);
                // The same deserialized instance becomes both the field and the ItemsSource, so
                // checkbox changes in the list reach GetAbsentees.
                list_Students.ItemsSource = (Student_Attendance_Details = list);
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        public async void Update_Attendance(int? Time_Table_ID, string Absentees, int? User_ID)
        {
            try
            {
                var httpClient = new HttpClient();
                var uri = App.ApiUrl + "API/MobileApp_Api_TimeTable/UpdateAttendance?Time_Table_ID=" +Time_Table_ID+"&AbsentSudents="+Absentees+"&UserID="+User_ID;
                var response = await httpClient.PostAsync(uri, null);
                var jsonString = await response.Content.ReadAsStringAsync();
                // The body must be a JSON boolean; anything else throws and lands in the failure
                // alert below.
                bool Success = Newtonsoft.Json.JsonConvert.DeserializeObject<bool>(jsonString);
                if (Success)
                {
                    await DisplayAlert("Success!", "Attendance saved successfully.", "OK");
                    await this.Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Failure!", "Attendance could not be saved.", "OK");
                }
            }
            catch (Exception)
            {
                await DisplayAlert("Failure!", "Attendance could not be saved.", "OK");
            }
        }
        private string Absentees = "";
        public string GetAbsentees()
        {
            // Reset so repeated submits do not pile up earlier GR numbers.
            Absentees = "";
            try {
                foreach (Student_Attendance_Details S in Student_Attendance_Details)
                {
                    if (S.Is_Absent_Check)
                    {
                        Absentees += S.GR_No + ",";
                    }
                }
                // Drops the trailing comma, e.g. "12,15," becomes "12,15". With nobody checked,
                // Substring(0, -1) throws, and the catch leaves the value as "".
                Absentees = Absentees.Substring(0, Absentees.Length - 1);
            }
            catch (Exception) {
            
            }
            return Absentees;
        }
        private void Submit_Button_Clicked(object sender, EventArgs e)
        {
            // Sets the Absentees field that the next line sends, so it must run first.
            GetAbsentees();
            Update_Attendance(Time_Table_ID, Absentees, Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["User_Id"]));
        }
    }
}
