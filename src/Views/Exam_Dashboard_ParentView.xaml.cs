/*
 * Loads a parent's examination results for one academic year from the web API, lists them on the
 * page, lets a row's button open a file link, and sends the hardware back button to a modules
 * page. The constructor starts the fetch without awaiting it, and missing ids fall back to values
 * kept in Application.Current.Properties. A failed request or unparseable reply shows one
 * connection alert.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Exam_Dashboard_ParentView : ContentPage
    {
        public Stream PdfDocumentStream
        {
            get;
            private set;
        }
        public Exam_Dashboard_ParentView(int? User_Id, long? AY_ID)
        {
            InitializeComponent();            
            // Runs in the background, so the page appears before the list is filled.
            GetResult_ParentRole(User_Id, AY_ID);
        }
        public async void GetResult_ParentRole(long? User_Id, long? AY_ID)
        {
            if (User_Id == null)
            {
                User_Id = Convert.ToInt32(Application.Current.Properties["User_Id"]);
            }
            if (AY_ID == null)
            {
                AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
            }
            try
            {
                HttpClient client = new HttpClient();
                var result = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_Examination/GetResult_ParentRole?User_Id=" + User_Id + "&AY_ID=" + AY_ID);
                string content = result.Content.ReadAsStringAsync().Result;
                List<Custom_Examination_Result_Display_Settings> examresult = new List<Custom_Examination_Result_Display_Settings>();
                // If the reply deserializes to null, ToList throws and the catch below shows the
                // alert.
                examresult = JsonConvert.DeserializeObject<List<Custom_Examination_Result_Display_Settings>>(content).ToList();
                Result.Text = "Results";
                ResultParentRole.ItemsSource = examresult;
                // With items, a year caption "2" on the first gives "Results 2"; an empty list
                // keeps plain "Results".
                if (examresult.Count() > 0)
                {
                    Result.Text = "Results " + examresult.First().Academic_Year_Caption;
                }
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        public async void DownloadClicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // Buttons labelled "No File!" do nothing; others need an absolute URI in
            // CommandParameter.
            if (btn.Text.ToString() != "No File!")
            {
                Device.OpenUri(new Uri(btn.CommandParameter.ToString()));
            }

        }
        protected override bool OnBackButtonPressed()
        {
            Modules modulepage = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(modulepage, false);
            NavigationPage.SetHasNavigationBar(modulepage, false);
            Navigation.PushModalAsync(modulepage);
            // Returning true stops the default back navigation, so only the modules page opens.
            return true;
        }
    }
}
