/*
 * Shows admission counts per program in a list and a chart, with an institute picker that narrows
 * the counts to one institute. The constructor starts two independent async loads, one for counts
 * across all institutes and one for the picker's institute list, so either may finish first. When
 * the picker changes, GetInstWise reads the user and academic year from application properties and
 * reloads the counts. The back button opens the modules page as a modal instead of popping this
 * page.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Syncfusion.XForms.ComboBox;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Trust_Dashboard_Admission : ContentPage
    {
        private string ApiBaseUrl = App.ApiUrl + "API/";

        public Trust_Dashboard_Admission(int? User_ID,long? AY_ID)
        {
            InitializeComponent();
            // Passing 0 as the institute leaves the counts unfiltered.
            GetAdmissionInfo(User_ID, AY_ID,0);
            GetInstList(User_ID,0);
        }

        public async void GetInstList(int? User_ID, long? Inst_ID)
        {
            try
            { 
               var client = new HttpClient();
               var content = await client.GetAsync(ApiBaseUrl + "MobileApp_Api_CMR/GetInsList?User_ID=" + User_ID);
               var institutes = JsonConvert.DeserializeObject<List<InstituteInfo>>(content.Content.ReadAsStringAsync().Result).ToList();
               InstList.DataSource = institutes;
                if (institutes.Count() > 0)
                {
                    // Only a positive Inst_ID preselects an entry; the constructor passes 0, so
                    // the picker starts with no selection.
                    if (Inst_ID > 0)
                    {
                        // If no institute matches, First throws and the catch ends the method with
                        // the data source set but nothing selected.
                        InstList.SelectedValue = institutes.Where(a => a.Inst_ID == Inst_ID).First().Inst_ID;
                        InstList.SelectedItem = institutes.Where(a => a.Inst_ID == Inst_ID).First().Inst_FullName;
                    }
                }
            }
            catch(Exception e)
            {
            }
        }

        private void GetInstWise(object sender, EventArgs e)
        {
            // These keys must already exist in the application properties, or the lookup throws.
            long? AY_ID = Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["AY_ID"]);
            int? User_Id = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["User_Id"]);
            long? Inst_ID= Convert.ToInt64(InstList.SelectedValue);
            GetAdmissionInfo(User_Id, AY_ID, Inst_ID);
        }

        public async void GetAdmissionInfo(int? User_Id, long? AY_ID, long? Inst_ID)
        {
            try
            {
                var client = new HttpClient();
                // A failed request or bad JSON is caught below and shown in an alert.
                var content = await client.GetAsync(ApiBaseUrl + "MobileApp_Api_Trust/AdmissionCount?User_ID=" + User_Id + "&AY_ID=" + AY_ID);
                var admissionCount = JsonConvert.DeserializeObject<List<CustomAdmissionCount>>(content.Content.ReadAsStringAsync().Result).ToList();
                //Filter admission counts based on Inst ID
                if (Inst_ID > 0)
                {
                    admissionCount = admissionCount.Where(a => a.Inst_ID == Inst_ID).ToList();
                }
                admissionCount = admissionCount.Where(a => a.Admission_Count > 0).ToList();
                admissionCount = admissionCount.OrderBy(a => a.Program_Name).ToList();
         
                foreach (var adm in admissionCount)
                {
                    // Math.Round on a decimal rounds halves to even, so 1234.5 becomes 1234 and
                    // 1235.5 becomes 1236.
                    adm.Prospectus_Amount_DateRange = Math.Round(Convert.ToDecimal(adm.Prospectus_Amount_DateRange), 0);
                }
                    // The list and the chart share one filtered, sorted list, so they always show
                    // the same rows.
                    lstProgram_Wise_Admission.ItemsSource = admissionCount;
                    sfChart.ItemsSource = admissionCount;
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // The role stored in application properties decides which modules page is built.
            var _modulepage = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(_modulepage, false);
            NavigationPage.SetHasNavigationBar(_modulepage, false);
            Navigation.PushModalAsync(_modulepage);
            // Returning true stops the default back navigation.
            return true;
        }
    }
}
