/*
 * Shows today's attendance for the employees of one institute. The constructor keeps the academic
 * year and fills the institute combo box for the user. Changing the combo box selection requests
 * attendance for that institute, using the stored year and the current date. The back button opens
 * the modules page modally instead of going back.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZensaVik.Models;

namespace ZensaVik.Views
{
    public partial class HR_Employee_Attendance : ContentPage
    {
        /// <summary>
        /// Kept from the constructor and sent with every attendance request.
        /// </summary>
        private long? AY_ID;

        public HR_Employee_Attendance(long? AY_ID, long? Inst_ID, int? User_ID)
        {
            InitializeComponent();
            this.AY_ID = AY_ID;
            // The user's own institute is chosen once the list arrives, which loads its employees.
            GetInsList(User_ID, Inst_ID);
        }

        public async void GetInsList(int? User_ID, long? Inst_ID)
        {
            try
            {
                var client = new HttpClient();
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_CMR/GetInsList?User_ID=" + User_ID);
                var result = response.Content.ReadAsStringAsync().Result;
                InstList.DataSource = JsonConvert.DeserializeObject<List<InstituteInfo>>(result).ToList();
                InstList.SelectedValue = Inst_ID;
            }
            catch (Exception)
            {
                // Any failure lands here, including a bad HTTP response or JSON that cannot be
                // parsed, but the message always points to connectivity.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        private void InstList_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            // Convert.ToInt64 turns a null selection into 0, so with nothing selected the request
            // is still sent with Inst_ID=0.
            GetEmployeeAttendance(Convert.ToInt64(InstList.SelectedValue));
        }

        public async void GetEmployeeAttendance(long? Inst_ID)
        {
            // Month and day are not zero-padded, so a single-digit month or day is sent as one
            // digit.
            string SelectedDate = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day;
            try
            {
                var client = new HttpClient();
                // A null AY_ID or Inst_ID is concatenated as an empty string, leaving the
                // parameter blank.
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_HRMS/GetEmployeeAttendance_Inst?Inst_ID=" + Inst_ID + "&AY_ID=" + AY_ID + "&Date=" + SelectedDate);
                var result = response.Content.ReadAsStringAsync().Result;
                EmployeeAttendanceList.ItemsSource = JsonConvert.DeserializeObject<List<CustomEmployeeAttendance>>(result).ToList();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        /// <summary>
        /// Returning true cancels the default back navigation. Role_ID must already be stored in
        /// Application.Current.Properties, or the indexer throws.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            var _modulepage = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(_modulepage, false);
            NavigationPage.SetHasNavigationBar(_modulepage, false);
            Navigation.PushModalAsync(_modulepage);
            return true;
        }

        /// <summary>
        /// Each combo box row shows the institute's Inst_FullName in a horizontal layout.
        /// </summary>
        private DataTemplate CreateInstituteItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var layout = new StackLayout { Orientation = StackOrientation.Horizontal };
                var instituteName = new Label();
                instituteName.SetBinding(Label.TextProperty, "Inst_FullName");
                layout.Children.Add(instituteName);
                return layout;
            });
        }
    }
}
