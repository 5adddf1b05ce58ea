/*
 * Fetches an employee's subjects for an academic year from the app's web API and binds them to the
 * list view, leaving it unset if anything fails. Back presses push a modal Modules page instead of
 * popping.
 */
using Newtonsoft.Json;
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
    public partial class Dashboard_Class_Information : ContentPage
    {
        public Dashboard_Class_Information(int? AY_ID, int? Employee_ID)
        {
            InitializeComponent();
            // Not awaited, so the constructor returns at once and the list fills in later.
            GetEmpSubjects(AY_ID, Employee_ID);
        }

        public async void GetEmpSubjects(int? AY_ID, int? Employee_ID)
        {
            try
            {
                var Subjects = new List<SubjectInfo>();

                // A null id becomes an empty query value.
                var res = await new HttpClient().GetAsync(App.ApiUrl + "API/MobileApp_Api_CMR/GetEmpSubjects?AY_ID=" + AY_ID + "&Employee_ID=" + Employee_ID + "");

                var result = res.Content.ReadAsStringAsync().Result;

                // A null JSON body makes ToList throw, which the catch swallows.
                Subjects = JsonConvert.DeserializeObject<List<SubjectInfo>>(result).ToList();

                Subjects_ListView.ItemsSource = Subjects;
            }
            catch (Exception)
            {

            }
        }

        protected override bool OnBackButtonPressed()
        {
            var Modules = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(Modules, false);
            NavigationPage.SetHasNavigationBar(Modules, false);
            Navigation.PushModalAsync(Modules);
            // Returning true stops the default back navigation.
            return true;
        }
    }
}
