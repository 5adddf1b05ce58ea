/*
 * Shows an employee's comp-off data in two Syncfusion list views. The constructor starts two
 * separate web API requests keyed by the employee ID. Each request reads a JSON list, deserializes
 * it and binds it to its own list view. Tapping an applicable entry opens the apply page for that
 * row. Neither load is awaited, so they can finish in either order after the page is built, and
 * any exception in either shows the same alert.
 */
using Newtonsoft.Json;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZensaVik.Models;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HR_Leave_Application_Comp_Off : ContentPage
    {
        public HR_Leave_Application_Comp_Off(int? Employee_ID)
        {
            InitializeComponent();


            // To Attach Leave Info in Custom List View and call in Constructor
             GetEmpCompOffApplications(Employee_ID);
            // Both loads run at once, and the constructor returns before either list is filled.
            GetEmpCompOffApplicable(Employee_ID);
        }

        protected override void OnAppearing()
        {
            
            NavigationPage.SetHasBackButton(this, true);
        }

        public async void GetEmpCompOffApplications(int? Employee_ID)
        {
            List<CompOffApplications> Leave = new List<CompOffApplications>();

            try
            {
                var client = new HttpClient();
                // For an ID of 42 the query ends in Employee_ID=42; a null ID yields an empty
                // value because Nullable ToString returns an empty string.
                var response = await client.GetAsync(App.ApiUrl + "api/MobileApp_Api_HRMS/GetEmpCompOffApplications?" +
                    "Employee_ID=" + Employee_ID.ToString());

                // The HTTP status is not checked, so a body that is not a JSON list fails during
                // deserialization and ends up in the catch.
                var result = response.Content.ReadAsStringAsync().Result;

                Leave = JsonConvert.DeserializeObject<List<CompOffApplications>>(result).ToList();
                // The newest application comes first, ordered by Application_Date.
                ListView_Applied_CompOff_Status.ItemsSource =
                    Leave.ToList().OrderByDescending(leaves => leaves.Application_Date);
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }

        }

        public async void GetEmpCompOffApplicable(int? Employee_ID)
        {
            List<ApplicableCompOff> Leave = new List<ApplicableCompOff>();

            try
            {
                var client = new HttpClient();
                var response = await client.GetAsync(App.ApiUrl + "api/MobileApp_Api_HRMS/GetEmpCompOffApplicable?" +
                    "Employee_ID=" + Employee_ID.ToString());

                var result = response.Content.ReadAsStringAsync().Result;

                Leave = JsonConvert.DeserializeObject<List<ApplicableCompOff>>(result).ToList();
                // Applicable rows keep the order the server returned.
                ListView_Applicable_Comp_Off.ItemsSource =
                    Leave.ToList();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }

        }

        private void ListView_Applicable_Comp_Off_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var item = e.ItemData as ApplicableCompOff;

            // The tapped row's employee ID, attendance date and status go to the apply page.
            Navigation.PushAsync(new HR_Employee_Apply_CompOff(item.Att_Employee_ID, item.Attendance_Date, item.Attendance_Status));
        }
    }
}
