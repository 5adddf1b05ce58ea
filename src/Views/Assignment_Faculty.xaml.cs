/*
 * Loads a faculty member's assignments from the web API and shows them newest first in a
 * searchable list. The constructor starts the fetch, which fills the shared Custom_AssignmentInfo
 * field that the search handler later filters by subject or assignment type name. Tapping an item
 * opens its submitted view, and the back button is intercepted to show the Modules page modally.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Assignment_Faculty : ContentPage
    {
        /// <summary>
        /// Unfiltered list from the last successful fetch; search filters from this copy, so
        /// clearing the search box restores every item.
        /// </summary>
        List<Custom_AssignmentInfo> Custom_AssignmentInfo = new List<Custom_AssignmentInfo>();

        public Assignment_Faculty(int? User_ID, long? AY_ID)
        {
            InitializeComponent();
            GetAssignmentInfo(User_ID, AY_ID);
        }

        /// <summary>
        /// This is async void, so the constructor does not wait for it. The list stays empty until
        /// the response arrives, and any exception here is not returned to the caller, so it is
        /// caught here and shown in an alert.
        /// </summary>
        public async void GetAssignmentInfo(int? User_Id, long? AY_ID)
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                // A null User_Id or AY_ID is concatenated as empty text, giving a query such as
                // "User_ID=&AY_ID=".
                string Result = (await httpClient.GetAsync(App.ApiUrl + "API/MobileApp_Api_Assignment/GetFacultyAssignments?User_ID=" + User_Id + "&AY_ID=" + AY_ID)).Content.ReadAsStringAsync().Result;
                // A parse failure lands in the same catch as a network failure, so both show the
                // connection alert.
                Custom_AssignmentInfo = JsonConvert.DeserializeObject<List<Custom_AssignmentInfo>>(Result).ToList();
                lst_Assignments.ItemsSource = Custom_AssignmentInfo.OrderByDescending(d => d.Assignment_Date).ToList();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }

        }

        private void lst_Assignments_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var assignmentInfo = (e.ItemData) as Custom_AssignmentInfo;
            // Employee_ID from the application properties is passed with the tapped item's
            // Assignment_ID.
            Navigation.PushAsync(new Assignment_Faculty_ViewSubmitted(Convert.ToInt32(Application.Current.Properties["Employee_ID"]), assignmentInfo.Assignment_ID));
        }

        private void txtAssignments_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            lst_Assignments.ItemsSource = Custom_AssignmentInfo.OrderByDescending(d => d.Assignment_Date).ToList();
            if (txtAssignments_Search.Text == "")
            {
                lst_Assignments.ItemsSource = Custom_AssignmentInfo.OrderByDescending(d => d.Assignment_Date).ToList();
            }
            else
            {
                // Case-insensitive substring match: typing "math" matches a subject named
                // "Mathematics" or a type containing "MATH", and the results stay newest first.
                var list = Custom_AssignmentInfo.Where(s => s.Subject_Name.ToLower().Contains(txtAssignments_Search.Text.ToLower()) || s.Assignment_Type_Name.ToLower().Contains(txtAssignments_Search.Text.ToLower())).OrderByDescending(d => d.Assignment_Date).ToList();
                lst_Assignments.ItemsSource = list;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            Modules modules = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(modules, false);
            NavigationPage.SetHasNavigationBar(modules, false);
            Navigation.PushModalAsync(modules);
            // Returning true cancels the default back navigation, so the modal Modules page takes
            // its place.
            return true;
        }
    }
}
