/*
 * Shows a home page whose greeting text and logo come from a web API keyed by the stored role, or
 * sends the user to a modal login when no role is set. The constructor reads the role from app
 * properties and starts the load without awaiting it. The back button asks before quitting the
 * app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using ZensaVik.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Diagnostics;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModulesDetail : ContentPage
    {
        public ModulesDetail()
        {
            InitializeComponent();
            // Convert.ToInt64 turns a null stored value into 0, which sends GetHomePage to the
            // login branch.
            long? Role_Id = Convert.ToInt64(App.Current.Properties["Role_ID"]);
            GetHomePage(Role_Id);
        }

        /// <summary>
        /// This is async void, so the constructor cannot await it, and failures surface only
        /// through the catch below.
        /// </summary>
        public async void GetHomePage(long? Role_ID)
        {
            try
            {
                if (Role_ID > 0)
                {
                    HttpClient hc = new HttpClient();
                    var response = (await hc.GetAsync(App.ApiUrl + "API/MobileApp_Api_Home/GetHomePageContents?Role_ID=" + Role_ID)).Content.ReadAsStringAsync().Result;
                    
                    List<Custom_App_Home_Settings> lst = new List<Custom_App_Home_Settings>();
                    var homeSettings = JsonConvert.DeserializeObject<List<Custom_App_Home_Settings>>(response);
                    // If the body deserializes to null, this loop throws and the catch shows the
                    // connection message.
                    foreach (var setting in homeSettings)
                    {
                        lst.Add(new Custom_App_Home_Settings()
                        {
                            App_Header_Settings_ID = setting.App_Header_Settings_ID,
                            Exception_Message = setting.Exception_Message,
                            Header_Image = setting.Header_Image,
                            Header_Image_FullPath = setting.Header_Image_FullPath,
                            Header_Text = setting.Header_Text,
                            Is_Exception = setting.Is_Exception,
                            Role_ID = setting.Role_ID
                        });
                    }                    
                    // Only the first setting is used, and an empty list makes First throw into the
                    // catch.
                    Welcome.Text = lst.First().Header_Text;
                    HomePageLogo.Source = lst.First().Header_Image_FullPath;
                }
                else
                {
                    // Clearing both keys makes the next construction of this page also go to
                    // login.
                    App.Current.Properties["User_Id"] = null;
                    App.Current.Properties["Role_ID"] = null;
                    LogIn log = new LogIn();
                    NavigationPage.SetHasBackButton(log, false);
                    await Navigation.PushModalAsync(new NavigationPage(log));
                }
            }
            catch (Exception)
            {
                // Any failure, whether network, JSON or an empty list, ends here with this fixed
                // text.
                Welcome.Text = "Dear User, please check your internet connection";
            }
        }

        protected override bool OnBackButtonPressed()
        {            
            // The prompt is posted because this override must return synchronously; returning true
            // cancels the default back navigation.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await DisplayAlert("Do you really want to exit the application?", "", "Yes", "No").ConfigureAwait(false))
                {
                    Application.Current.Quit();
                }
            });
            return true;
        }
    }

}
