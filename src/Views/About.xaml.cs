/*
 * Shows the stored role name, the installed app version and the latest store version reported by
 * the backend API, and offers navigation home and to the store listing. The store version is
 * fetched fire-and-forget from the constructor, so its label fills in later, or stays unset if the
 * request or parsing fails.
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
    public partial class About : ContentPage
    {        
        public About()
        {           
            InitializeComponent();

            // Reads the role name saved in application properties, which must exist before this
            // page is built.
            Role_Name.Text = Application.Current.Properties["Role_Name"].ToString();


            try
            {
                Installed_Version.Text = AppInfo.VersionString;
            }
            catch (Exception ex)
            { }

            GetPlayStoreVersion();
        }

        public async void GetPlayStoreVersion()
        {
            try
            {

                string reqUrl = App.ApiUrl + "API/MobileApp_Api_CMR/GetPlayStoreVersion";

                var client = new System.Net.Http.HttpClient();
                var response = await client.GetAsync(reqUrl);
                var responseString = response.Content.ReadAsStringAsync().Result;
                List<Custom_App_Details> Details = JsonConvert.DeserializeObject<List<Custom_App_Details>>(responseString);

                // Only the first returned entry is shown; an empty list leaves the label
                // unchanged.
                if (Details.Count() > 0)
                {
                    Custom_App_Details Detail = Details.First();
                    Play_Version_Name.Text = Detail.Version_Name;
                }
                    
            }
            catch(Exception ex) { }
           
        }

        protected override bool OnBackButtonPressed()
        {
            Modules HomePage = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(HomePage, false);
            NavigationPage.SetHasNavigationBar(HomePage, false);
            Navigation.PushModalAsync(HomePage);


            // Returning true stops the default back navigation, so only the modal home page opens.
            return true;
        }

        public async void UpdateClicked(object sender, EventArgs e)
        {
            string packageName = AppInfo.PackageName;

            await Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/details?id=" + packageName));
        }
    }
}
