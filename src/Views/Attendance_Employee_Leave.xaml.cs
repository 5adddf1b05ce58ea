/*
 * Shows an employee's leave balances in a carousel and their leave applications in a list, both
 * fetched as JSON from the HRMS web API by employee ID. The constructor sets the list's item
 * template and then starts both fetches without awaiting them, so either view may fill first and
 * each failure raises its own alert. The add-button handler takes a LeaveBalanceSummary from the
 * button's CommandParameter and opens the apply-leave page for its allocation ID.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Employee_Leave : ContentPage
    {
        /// <summary>
        /// A null Employee_ID still goes through: string concatenation turns it into an empty value
        /// in the query string.
        /// </summary>
        public Attendance_Employee_Leave(int? Employee_ID) : this()
		{
            ListView_Applied_Leave_Status.ItemTemplate = LoadDataTemplate();
            GetLeaveBalanceSummary(Employee_ID);
            GetEmpLeaveApplications(Employee_ID);
        }
		protected override void OnAppearing()
		{
			NavigationPage.SetHasBackButton(this, true);
		}
		/// <summary>
		/// Runs as async void, so the constructor cannot await it or catch its exceptions; they are
		/// caught here.
		/// </summary>
		public async void GetLeaveBalanceSummary(int? Employee_ID)
        {
            var Leave_Details = new List<LeaveBalanceSummary>();

            try
            {
                var client = new System.Net.Http.HttpClient();
                // The HTTP status is not checked, so any response body is parsed; a non-JSON body,
                // or a JSON null that makes ToList throw, ends in the catch alert.
                var Result = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_HRMS/GetEmpLeaveBalanceSummary?Employee_ID=" + Employee_ID)).Content.ReadAsStringAsync().Result;
                Leave_Details = Newtonsoft.Json.JsonConvert.DeserializeObject<List<LeaveBalanceSummary>>(Result).ToList();
                Carousel_Leave_Type_Info.ItemsSource = Leave_Details.ToList();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        public async void GetEmpLeaveApplications(int? Employee_ID)
        {
            var Leave_Details = new List<HR_Custom_LeaveApplications>();
            try
            {
                var client = new System.Net.Http.HttpClient();
                var Result = (await client.GetAsync(App.ApiUrl + "api/MobileApp_Api_HRMS/GetEmpLeaveApplications?Employee_ID=" + Employee_ID)).Content.ReadAsStringAsync().Result;
                Leave_Details = Newtonsoft.Json.JsonConvert.DeserializeObject<List<HR_Custom_LeaveApplications>>(Result).ToList();

                // Newest application first, ordered by Application_Date descending.
                ListView_Applied_Leave_Status.ItemsSource = Leave_Details.ToList().OrderByDescending(leaves => leaves.Application_Date);
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        private void AddButton_Clicked(object sender, EventArgs e)
        {
            LeaveBalanceSummary Item = (sender as Button).CommandParameter as LeaveBalanceSummary;
            
            // PushAsync is not awaited, so the handler returns before navigation completes.
            Navigation.PushAsync(new Attendance_Employee_Apply_Leave(Convert.ToInt32(Item.Leave_Allocation_ID)));
        }
    }
}
