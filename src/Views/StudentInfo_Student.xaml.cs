/*
 * Shows one student's details. The constructor builds the XAML controls, then starts an
 * asynchronous fetch of that student's record for a given user and academic year from the app's
 * web API. The first record returned fills the labels and the photo, and any exception's message
 * is shown in the GR_No label instead. The hardware back button opens a Modules page modally for
 * the stored role.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.Internals;
using ZensaVik.Models;


namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentInfo_Student : ContentPage
    {
        
        public StudentInfo_Student(int? User_Id,long? AY_ID)
        {
            // This must run before GetStudentInfo so the named controls exist when the results are
            // assigned.
            InitializeComponent();
            // The call isn't awaited, so the constructor returns before the request finishes and
            // the fields fill in later.
            GetStudentInfo(User_Id, AY_ID);

        }

        //-------------------------Get Student Info ------------------------//
        public async void GetStudentInfo(int? User_Id, long? AY_ID)
        {
            HttpClient client = new HttpClient();
            try
            {   
                // A null id concatenates as an empty string; for example, a null User_Id with
                // AY_ID 5 gives "User_Id=&AY_ID=5".
                var student_info = $"{App.ApiUrl}API/MobileApp_Api_User_ChildInfo/GetStudent_Details?User_Id=" + User_Id + "&AY_ID=" + AY_ID + "";
                var response1 = await client.GetAsync(student_info);
                var jsonString2 = response1.Content.ReadAsStringAsync();
                List<StudentInfo> get_Infolist = JsonConvert.DeserializeObject<List<StudentInfo>>(jsonString2.Result).ToList();
                
                // An empty list leaves every control unchanged, and extra records after the first
                // are ignored.
                if(get_Infolist.Count() > 0)
                {
                    var i = get_Infolist.First();
                    Student_Name.Text = i.Student_Name;
                    GR_No.Text = i.GR_No;
                    Photo.Source = i.Photo_Path;
                    Roll_No.Text = i.Roll_No;
                    Class_Name.Text = i.Class_Name;
                    Program_Name.Text = i.Program_Name;
                    Academic_Year.Text = i.AY_Caption;
                    Gender.Text = i.Gender_Name;
                    Nationality.Text = i.Nationality;
                    BirthDate_Text.Text = i.BirthDate;
                }
            }
            catch (Exception ex)
            {
                GR_No.Text = ex.Message;
            }
        }

         
        
       
        //// back button//

        protected override bool OnBackButtonPressed()
        {
            Modules mod_page = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(mod_page, false);
            NavigationPage.SetHasNavigationBar(mod_page, false);
            Navigation.PushModalAsync(mod_page);
            // Returning true marks the press as handled, so Xamarin.Forms skips its default back
            // navigation.
            return true;
        }
    }
    
}
