/*
 * Fetches a faculty member's session plans for a user and academic year from the web API, keeps
 * them in one list field and shows them in a list view. Search text filters that stored list by
 * subject name or learning outcome. The constructor starts the load without awaiting it, so the
 * search handlers see an empty list until the response arrives. The back button is overridden to
 * open the Modules page modally instead of popping this page.
 */
using ZensaVik.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Session_Plan_Faculty : ContentPage
    {
        public Session_Plan_Faculty(int? User_Id, long? AY_ID)
        {
            InitializeComponent();
            GetSessionPlansFaculty(User_Id, AY_ID);
        }
        protected override bool OnBackButtonPressed()
        {
            // The role is read from the app-wide Properties store, so it must be saved there
            // before this page is shown.
            Modules modules = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));

            // With its back button and navigation bar hidden, the Modules page offers no bar
            // control for returning here.
            NavigationPage.SetHasBackButton(modules, false);
            NavigationPage.SetHasNavigationBar(modules, false);
            Navigation.PushModalAsync(modules);
            return true; //the normal behavior for back button would be to call base.OnBackButtonPressed
        }
        /// <summary>
        /// Runs as async void from the constructor, so errors are caught here. Any failure in the
        /// request, read or deserialization shows the connection alert, and the list field keeps
        /// its previous contents.
        /// </summary>
        public async void GetSessionPlansFaculty(int? User_Id, long? AY_ID)
        {
            try
            {
                var httpClientObj = new HttpClient();


                // A null id is concatenated as empty text, e.g. a null User_Id and an AY_ID of 5
                // give User_ID=&AY_ID=5.
                String URI = App.ApiUrl + "API/MobileApp_Api_SessionPlan/GetSessionPlansFaculty?User_ID=" + User_Id + "&" + "AY_ID=" + AY_ID + "";

                var response = await httpClientObj.GetAsync(URI);

                string JsonFileString = response.Content.ReadAsStringAsync().Result;
                Custom_Session_Plan_Details = JsonConvert.DeserializeObject<List<Custom_Session_Plan_Details>>(JsonFileString).ToList();

                // The name comes from the first record; with no records the label keeps its XAML
                // text.
                if (Custom_Session_Plan_Details.Count() > 0)
                {
                    Employee_Name.Text = "Faculty : " + Custom_Session_Plan_Details.First().Employee_Name;
                }

                // ToList hands the view a new list, so later assignments of filtered lists leave
                // the stored field unchanged.
                lst_SessionPlans.ItemsSource = Custom_Session_Plan_Details.ToList();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }


        private void TxtSession_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            lst_SessionPlans.ItemsSource = Custom_Session_Plan_Details.ToList();


            // Clearing the box with the X button can give null instead of "", which takes this
            // branch too.
            if (string.IsNullOrEmpty(txtAssignments_Search.Text))
            {
                lst_SessionPlans.ItemsSource = Custom_Session_Plan_Details.ToList();
            }
            else
            {


                // This is a case-insensitive substring match on either field, e.g. "math" matches
                // the subject "Mathematics". Every record needs a non-null Subject_Name and
                // Learning_Outcome here.
                List<Custom_Session_Plan_Details> filteredList = Custom_Session_Plan_Details.Where(s => s.Subject_Name.ToLower().Contains(txtAssignments_Search.Text.ToLower()) || (s.Learning_Outcome.ToLower().Contains(txtAssignments_Search.Text.ToLower()))).ToList();
                lst_SessionPlans.ItemsSource = filteredList;
            }
        }
        private void TxtSession_Search_SearchButtonPressed(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtAssignments_Search.Text))
            {
                // Unlike the text-changed handler, an empty box here restores the list sorted by
                // subject name.
                lst_SessionPlans.ItemsSource = Custom_Session_Plan_Details.OrderBy(o => o.Subject_Name).ToList();
            }
            else
            {
                List<Custom_Session_Plan_Details> filteredList = Custom_Session_Plan_Details.Where(s => s.Subject_Name.ToLower().Contains(txtAssignments_Search.Text.ToLower()) || (s.Learning_Outcome.ToLower().Contains(txtAssignments_Search.Text.ToLower()))).ToList();
                lst_SessionPlans.ItemsSource = filteredList;
            }
        }

        /// <summary>
        /// Holds the full result of the last successful load; the search handlers read it and never
        /// modify it.
        /// </summary>
        List<Custom_Session_Plan_Details> Custom_Session_Plan_Details = new List<Custom_Session_Plan_Details>();

        /// <summary>
        /// This predicate applies the same match as the handlers, and a null box or text lets every
        /// item pass.
        /// </summary>
        private bool FilterSessionPlans(object obj)
        {
            if (txtAssignments_Search == null || txtAssignments_Search.Text == null) { return true; }

            Custom_Session_Plan_Details item = obj as Custom_Session_Plan_Details;

            if (item.Subject_Name.ToLower().Contains(txtAssignments_Search.Text.ToLower()) || (item.Learning_Outcome.ToLower().Contains(txtAssignments_Search.Text.ToLower())))
            {
                return true;
            }
            return false;
        }
    }
}
