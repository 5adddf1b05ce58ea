/*
 * Shows an employee's attendance for a chosen month and year. The constructor fills the year and
 * month pickers and loads attendance, and each picker change reloads it. GetEmployeeAttendance
 * fetches the rows from the HRMS web API, binds them to the grid and copies today's row, if there
 * is one, into the summary labels. The first load uses the employee ID passed to the constructor,
 * and later reloads read it from the application properties under "Employee_ID".
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using ZensaVik.CommonMethodRespository;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionChangedEventArgs = Syncfusion.XForms.ComboBox.SelectionChangedEventArgs;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HRMS_Employee_Monthly_Attendance : ContentPage
    {
        public List<Years> Years = CMR.GetYears();
        public  ObservableCollection<Months> Months = new ObservableCollection<Months>();
        public HRMS_Employee_Monthly_Attendance(int? Employee_ID)
        {
            InitializeComponent();
            // The item template gets this page through parentValues.
            Attendance_Grid.ItemTemplate = new DataTemplate(new AttendanceItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            Year_Combobox.DataSource = Years.ToList();
            Year_Combobox.SelectedItem = Years[0];
            LoadMonths();
            // The first load sends an empty month and year 0, not the picker values.
            GetEmployeeAttendance(Employee_ID,"",0);
        }
        public async void GetEmployeeAttendance(int? Employee_ID, string Month, int Year)
        {
            try
            {
                var Employee_Attendance = new List<Custom_Attendance_Employee>();
                HttpClient httpClient = new HttpClient();
                // Month is sent as its name text and year as a number, and the body is
                // deserialized as a list of attendance rows.
                Employee_Attendance = JsonConvert.DeserializeObject<List<Custom_Attendance_Employee>>((await httpClient.GetAsync($"{App.ApiUrl}API/MobileApp_Api_HRMS/GetEmployeeAttendance_CurrentMonth?Employee_ID={Employee_ID}&Month={Month}&Year={Year.ToString()} ")).Content.ReadAsStringAsync().Result).ToList();
                Attendance_Grid.ItemsSource = Employee_Attendance.ToList();
                // Only a row dated exactly today fills the summary, so when the selected month
                // lacks today the labels keep their previous text.
                var Today_Attendance = Employee_Attendance.Where(a => a.Attendance_Date == DateTime.Today).ToList();
                if (Employee_Attendance.Count > 0 && Today_Attendance.Count > 0)
                {
                    lblDate_Today.Text = $"{Today_Attendance[0].Attendance_Date:dd MMM, yyyy}";
                    lblStatus.Text = Today_Attendance[0].Status;
                    lbl_In_Time.Text = Today_Attendance[0].From_Time_String ?? "00:00";
                    lbl_Out_Time.Text = Today_Attendance[0].To_Time_String ?? "00:00";
                    lbl_Total_Hours.Text = Today_Attendance[0].Total_Hours_Time_Format ?? "00:00";
                }
            }
            catch (Exception)
            {
                // Any failure, such as a parse error, shows this same connection message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        private void LoadMonths()
        {
            // Only this date's month, 12, is used, so the loop adds January through December.
            var YearEnd = new DateTime(2022, 12, 31);
            for(int i = 1; i<= YearEnd.Month;++i)
            {
                Months.Add(new Months() { Month = DateTimeFormatInfo.CurrentInfo.GetMonthName(i), Selected = (i == DateTime.Today.Month) });
            }
            if(Months.Count > 0)
            {
                Month_Combobox.DataSource = Months.ToList();
                // The index is the month number minus one, so in March item 2, the third name, is
                // selected.
                Month_Combobox.SelectedItem = Months[DateTime.Today.Month-1];
            }
        }

        private void Year_Combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var Selected_Year = (Years)Year_Combobox.SelectedItem;
            var Selected_Month = (Months)Month_Combobox.SelectedItem;
            GetEmployeeAttendance(Convert.ToInt32(Application.Current.Properties["Employee_ID"]), Selected_Month.Month, Convert.ToInt32(Selected_Year.Year));
        }

        private void Month_Combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var Selected_Year = (Years)Year_Combobox.SelectedItem;
            var Selected_Month = (Months)Month_Combobox.SelectedItem;
            // Same reload as the year handler, so either picker change requeries with both current
            // selections.
            GetEmployeeAttendance(Convert.ToInt32(Application.Current.Properties["Employee_ID"]), Selected_Month.Month, Convert.ToInt32(Selected_Year.Year));
        }

        
    }
}
