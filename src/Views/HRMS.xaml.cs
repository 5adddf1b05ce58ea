/*
 * Fetches the current month's attendance records for a user from the HRMS API, tallies them by
 * status and shows the counts as points in a Syncfusion chart. The constructor starts the fetch
 * and then builds the page. The Title label and the chart's items source are set once the records
 * arrive. Pressing back opens the Modules page modally for the stored role, rather than leaving
 * this page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using Syncfusion.SfChart.XForms;
using ZensaVik.Models;
using System.Net.Http;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Linq;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HRMS : ContentPage
    {
        /// <summary>
        /// Holds one chart point per distinct status, with that status's record count as the value.
        /// </summary>
        public ObservableCollection<ChartDataPoint> MonthlyAttendance { get; set; }
        public HRMS(int? User_Id)
        {
            MonthlyAttendance = new ObservableCollection<ChartDataPoint>();
            GetMonthlyAttendance(User_Id);
            InitializeComponent();
        }
        public async void GetMonthlyAttendance(int? User_Id)
        {
            try
            {
                HttpClient client = new HttpClient();
                string MonthlyAttendanceListString = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_HRMS/GetEmployeeAttendance_CurrentMonth?User_Id=" + User_Id)).Content.ReadAsStringAsync().Result;

                List<Custom_Employee_Attendance> MonthlyAttendanceList = new List<Custom_Employee_Attendance>();

                List<Custom_Employee_Attendance_Summary> ListData = new List<Custom_Employee_Attendance_Summary>();

                // Records flagged as exceptions are dropped, and a null flag counts as not an
                // exception.
                MonthlyAttendanceList = JsonConvert.DeserializeObject<List<Custom_Employee_Attendance>>(MonthlyAttendanceListString).ToList().Where(a => a.Is_Exception == false || a.Is_Exception == null).ToList();
                foreach (var item in MonthlyAttendanceList)
                {
                    // Only the first kept record's employee name goes into the title, since the
                    // text is set only while it is still null.
                    if (Title.Text == null)
                    {
                        Title.Text = "Monthly Attendance Summary - " + item.Employee_Name_FL;
                    }
                    // The first record with a status adds a summary with Count 1, and later ones
                    // raise that count; for example, statuses Present, Absent, Present give
                    // Present 2 and Absent 1.
                    if (ListData.Where(a => a.Status == item.Status).Count() == 0)
                    {
                        ListData.Add(new Custom_Employee_Attendance_Summary()
                        {
                            Status = item.Status,
                            Count = 1,
                        });
                    }
                    else
                    {
                        foreach (var itemS in ListData.Where(a => a.Status == item.Status))
                        {
                            itemS.Count = itemS.Count + 1;
                        }
                    }
                }
                // Points follow the order in which each status first appeared.
                foreach (var item in ListData)
                {
                    MonthlyAttendance.Add(new ChartDataPoint(item.Status, item.Count));
                }
                StatusBarChart.ItemsSource = MonthlyAttendance;
            }
            catch (Exception)
            {
                // Any failure in the request, parsing or tallying ends here with the same
                // connection message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        #region OnBackButton_PressEvent
        protected override bool OnBackButtonPressed()
        {
            // The role ID is read from the application's stored properties and converted to a long
            // for the Modules page.
            var modulepg = new ZensaVik.Views.Modules(Convert.ToInt64(App.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(modulepg, false);
            NavigationPage.SetHasNavigationBar(modulepg, false);
            Navigation.PushModalAsync(modulepg);
            // Returning true stops the default back navigation, so only the modal push takes
            // effect.
            return true;
        }
        #endregion
    }
}
