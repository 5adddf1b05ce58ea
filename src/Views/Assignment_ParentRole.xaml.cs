/*
 * Lets a parent pick a child and see that child's assignments, newest first. Both lists come from
 * HTTP GETs built on App.ApiUrl. The constructor starts GetStudentList without waiting.
 * GetAssignmentInfo reads the child from StudentComboList and the year from
 * Application.Current.Properties, not from the constructor's arguments. Any failure in either
 * request, including a reply that is not a JSON list, ends in the same connection alert. Back
 * opens Modules for the stored role.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Assignment_ParentRole : ContentPage
    {
        /// <summary>
        /// GetStudentList is async void, so the constructor returns and the page can show before
        /// the children arrive.
        /// </summary>
        public Assignment_ParentRole(int? User_Id, long? AY_ID)
        {
            InitializeComponent();
            GetStudentList(User_Id, AY_ID);
        }

        /// <summary>
        /// Selecting the first child raises SelectionChanged, so GetAssignmentInfo lists that child's
        /// assignments.
        /// </summary>
        public async void GetStudentList(int? User_Id, long? AY_ID)
        {
            try
            {
                HttpClient client = new HttpClient();
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_User_ChildInfo/GetUserChildren?User_Id=" + User_Id + "&AY_ID=" + AY_ID);
                // Whatever the status code, the body is read as a JSON list. A body that is not
                // one throws here and ends in the catch's alert.
                List<StudentInfo> studentInfos = JsonConvert.DeserializeObject<List<StudentInfo>>(response.Content.ReadAsStringAsync().Result).ToList();
                StudentComboList.DataSource = studentInfos.ToList();
                // With no children nothing is selected, so no assignment request is made and the
                // list stays empty.
                if (studentInfos.Count > 0)
                {
                    StudentComboList.SelectedItem = studentInfos.First();
                }
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        public async void GetAssignmentInfo(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            // Convert.ToInt64 turns a null SelectedValue into 0, and 0 is then sent as the
            // Student_ID.
            long? Student_ID = Convert.ToInt64(StudentComboList.SelectedValue);
            // Needs "AY_ID" stored in Application.Current.Properties beforehand. This lookup is
            // outside the try, so a missing key does not become the alert.
            long? AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
            try
            {
                HttpClient httpClient = new HttpClient();
                string Result = (await httpClient.GetAsync(App.ApiUrl + "API/MobileApp_Api_Assignment/GetStudentAssignments?Student_ID=" + Student_ID + "&AY_ID=" + AY_ID)).Content.ReadAsStringAsync().Result;
                List<Custom_AssignmentInfo> Custom_AssignmentInfo = JsonConvert.DeserializeObject<List<Custom_AssignmentInfo>>(Result).ToList();
                // Newest first; assignments with equal dates keep the server's order, since
                // OrderByDescending is stable.
                lst_Assignments.ItemsSource = Custom_AssignmentInfo.OrderByDescending(d => d.Assignment_Date).ToList();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        /// <summary>
        /// Each back press pushes a new modal Modules page for the stored Role_ID instead of
        /// popping this page. Returning true stops the default back handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Modules modules = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(modules, false);
            NavigationPage.SetHasNavigationBar(modules, false);
            Navigation.PushModalAsync(modules);
            return true;
        }
    }
}
