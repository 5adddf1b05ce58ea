/*
 * Shows a faculty member the submissions for one assignment, fetched from the web API, and lets
 * them filter those submissions by student name or GR_No. The constructor starts the fetch, which
 * fills the Submitted_Assignments field; the search and tap handlers then work from that field, so
 * a search made before the fetch finishes finds nothing. Tapping an unmarked submission opens
 * marks entry. Pressing back opens the modules page modally instead of popping this page.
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
    public partial class Assignment_Faculty_ViewSubmitted : ContentPage
    {
        /// <summary>
        /// Full unfiltered list from the last fetch; searches filter a copy of it, so clearing the
        /// search brings back every item.
        /// </summary>
        List<Submitted_Assignments> Submitted_Assignments = new List<Submitted_Assignments>();
        /// <summary>
        /// Set by ViewAssignmentFiles to the file-view address for one marks record.
        /// </summary>
        string URL = "";

        public Assignment_Faculty_ViewSubmitted(int? Employee_ID, long? Assignment_ID)
        {
            InitializeComponent();

            GetSubmittedAssignments(Employee_ID, Assignment_ID);
        }

        /// <summary>
        /// Called from the constructor without being awaited, so the page shows empty until the
        /// request returns, and exceptions here are not caught by the caller, so they are caught
        /// here and shown in an alert.
        /// </summary>
        public async void GetSubmittedAssignments(int? Employee_ID, long? Assignment_ID)
        {
            try
            {
                var client = new HttpClient();
                // Built by concatenation, so a null ID becomes empty text, e.g.
                // Employee_ID=&Assignment_ID=5.
                var Result = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_Assignment/GetSubmittedAssignments?Employee_ID=" + Employee_ID + "&Assignment_ID=" + Assignment_ID + " ")).Content.ReadAsStringAsync().Result;

                // A body that is not a JSON array makes this throw, and the catch below then shows
                // the connection alert.
                Submitted_Assignments = JsonConvert.DeserializeObject<List<Submitted_Assignments>>(Result).ToList();

                // Sorts by the date text, not by a date, so this matches time order only if the
                // string format sorts that way, e.g. year first.
                Submitted_Assignments_ListView.ItemsSource = Submitted_Assignments.OrderByDescending(d => d.Submission_DateString).ToList();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        public void ViewAssignmentFiles(long? Assignment_Marks_ID)
        {
            var client = new HttpClient();

            // Example: ID 42 gives App.ApiUrl +
            // "Response/ViewAssignmentFiles?Assignment_Marks_ID=42".
            URL = App.ApiUrl + "Response/ViewAssignmentFiles?Assignment_Marks_ID=" + Assignment_Marks_ID;
        }

        private void txtAssignments_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            Submitted_Assignments_ListView.ItemsSource = Submitted_Assignments.OrderByDescending(d => d.Submission_DateString).ToList();

            if (txtAssignments_Search.Text == "")
            {
                Submitted_Assignments_ListView.ItemsSource = Submitted_Assignments.OrderByDescending(d => d.Submission_DateString).ToList();
                return;
            }

            // Case-insensitive substring match on either field, e.g. "ali" matches the name "Ali
            // Khan".
            List<Submitted_Assignments> subs = Submitted_Assignments.Where(s => s.Student_Name.ToLower().Contains(txtAssignments_Search.Text.ToLower()) || s.GR_No.ToLower().Contains(txtAssignments_Search.Text.ToLower())).OrderByDescending(d => d.Submission_DateString).ToList();

            Submitted_Assignments_ListView.ItemsSource = subs;
        }

        private async void Submitted_Assignments_ListView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var subAssignments = e.ItemData as Submitted_Assignments;

            // Only submissions without marks open marks entry; taps on marked ones do nothing.
            if (subAssignments.Marks_Obtained == null)
            {
                // The employee ID comes from the stored application properties, not from the
                // constructor argument.
                await Navigation.PushAsync(new Assignment_Faculty_Marks_Entry(subAssignments.Assignment_Marks_ID, subAssignments.Assignment_ID, Convert.ToInt32(Application.Current.Properties["Employee_ID"]), subAssignments.Student_Name, subAssignments.Submitted_File));
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true cancels the default back navigation; a new Modules page for the
            // stored Role_ID is pushed instead.
            Modules modules = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(modules, false);
            NavigationPage.SetHasNavigationBar(modules, false);
            Navigation.PushModalAsync(modules);
            return true;
        }
    }
}
