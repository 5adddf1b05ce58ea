/*
 * Shows the signed-in student's assignments, newest first, fetched once when the page is built.
 * Any failure, including a reply that is not a JSON list, ends in a connection alert. Back opens
 * Modules for the stored role.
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
    public partial class Assignment_StudentRole : ContentPage
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so this is read first. A missing
        /// "Student_ID" key throws while the page is being created.
        /// </summary>
        int Student_ID = Convert.ToInt32(Application.Current.Properties["Student_ID"]);

        public Assignment_StudentRole(int? User_Id, long? AY_ID)
        {
            InitializeComponent();
            // Sends the stored Student_ID field, not the User_Id argument, together with the given
            // AY_ID.
            GetAssignmentInfo(Student_ID, AY_ID);
        }

        public async void GetAssignmentInfo(int? Student_ID, long? AY_ID)
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                string Result = (await httpClient.GetAsync(App.ApiUrl + "API/MobileApp_Api_Assignment/GetStudentAssignments?Student_ID=" + Student_ID + "&AY_ID=" + AY_ID)).Content.ReadAsStringAsync().Result;
                List<Custom_AssignmentInfo> Custom_AssignmentInfo = JsonConvert.DeserializeObject<List<Custom_AssignmentInfo>>(Result).ToList();
                lst_Assignments.ItemsSource = Custom_AssignmentInfo.OrderByDescending(d => d.Assignment_Date).ToList();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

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
