/*
 * Loads a parent's children for one academic year from the web API and shows them in the
 * ChildrenInfo list. It also replaces the hardware back action with a modal move to the modules
 * page. The constructor starts the load without awaiting it, so the list fills after the page
 * appears. Each kept record is copied with a readable BirthDate added.
 */
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Data;
using System.Resources;
using Newtonsoft.Json;

namespace ZensaVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentInfo_Parent : ContentPage
	{
		public StudentInfo_Parent (int? User_Id, long? AY_ID )
		{
			InitializeComponent ();
            // Fire-and-forget call, since GetChildrenInfo returns void and its errors are handled
            // inside it.
            GetChildrenInfo(User_Id, AY_ID);
        }
		
		public async void GetChildrenInfo(int? User_Id, long? AY_ID)
        {

            try
            {
                HttpClient http = new HttpClient();
          
                // A null User_Id or AY_ID concatenates as an empty string, giving for example
                // "User_Id=&AY_ID=5".
                var uri = new Uri(App.ApiUrl + "API/MobileApp_Api_User_ChildInfo/GetUserChildren?User_Id=" + User_Id + "&AY_ID=" + AY_ID);
                var response = await http.GetAsync(uri);
                var JsonString = response.Content.ReadAsStringAsync().Result;
                // Records with Is_Exception false or null are kept; only true is dropped.
                var Data = JsonConvert.DeserializeObject<List<StudentInfo>>(JsonString).ToList().Where(a => a.Is_Exception == false || a.Is_Exception == null);
                var _StudentInfo = new List<StudentInfo>();
                var BirthDate = "";
                foreach (var item in Data)
                {
                    // Reset for each child so a missing DOB gives an empty text rather than the
                    // previous child's date.
                    BirthDate = "";
                    if (item.DOB != null)
                    {
                        BirthDate = Convert.ToDateTime(item.DOB).ToLongDateString();
                    }

                    _StudentInfo.Add(new Models.StudentInfo
                    {
                        Student_ID = item.Student_ID,
                        Allocation_ID = item.Allocation_ID,
                        Class_ID = item.Class_ID,
                        Class_Name = item.Class_Name,
                        Roll_No = item.Roll_No,
                        Student_Name = item.Student_Name,
                        GR_No = item.GR_No,
                        Is_Exception = item.Is_Exception,
                        Mobile_No = item.Mobile_No,
                        Email_ID = item.Email_ID,
                        DOB = item.DOB,
                        Photo_Path = item.Photo_Path,
                        BirthDate = BirthDate
                    });

                }
                ChildrenInfo.ItemsSource = _StudentInfo;
            }
            catch (Exception)
            {
                // Any failure in the request, the parsing or the binding ends here with the same
                // connection message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }

        }

        protected override bool OnBackButtonPressed()
        {
            // Role_ID stored in the application properties selects what the modules page shows.
            Modules _Modules_Page = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(_Modules_Page, false);
            NavigationPage.SetHasNavigationBar(_Modules_Page, false);
            Navigation.PushModalAsync(_Modules_Page);
            // Returning true marks the back press as handled, so the default pop does not also
            // run.
            return true;
        }

    }
}
