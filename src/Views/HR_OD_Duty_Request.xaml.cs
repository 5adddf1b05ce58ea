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
    public partial class HR_OD_Duty_Request : ContentPage
    {
        public HR_OD_Duty_Request(int? Employee_ID)
        {
            InitializeComponent();
            GetEmpODApplications(Employee_ID);

        }
        /// <summary>
        /// async void: the constructor cannot await this, so the page shows an empty list until the
        /// response arrives, and an exception here is not returned to any caller, so it is caught
        /// here and shown in an alert.
        /// </summary>
        public async void GetEmpODApplications(int? Employee_ID)
        {
            List<Custom_HR_OD_Requests> OD_Applications = new List<Custom_HR_OD_Requests>();
            try
            {
                HttpClient client = new HttpClient();
                // A null Employee_ID concatenates as an empty string, sending an empty query value.
                var response = await client.GetAsync(App.ApiUrl + "api/MobileApp_Api_HRMS/GetEmpODApplications?Employee_ID=" + Employee_ID + "");
                OD_Applications = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Custom_HR_OD_Requests>>(response.Content.ReadAsStringAsync().Result).ToList();
                this.ListView_OD_Applications.ItemsSource = OD_Applications.ToList();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        private async void Button_Add_OD_Clicked(object sender, EventArgs e)
        {
            // Each tap pushes a new add page; the list is not reloaded on return.
            await Navigation.PushAsync(new HR_OD_Duty_Add_Request());
        }
    }
}
