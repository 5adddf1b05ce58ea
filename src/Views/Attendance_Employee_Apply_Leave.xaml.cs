/*
 * Lets an employee submit a leave application against a leave allocation id given to the
 * constructor. Two Syncfusion date pickers write the chosen dates into their button labels as
 * dd-MMM-yyyy text, and those label texts are what get sent. On Apply, the dates, session fields,
 * editor text and the stored User_Id are sent as query-string parameters in a POST with no body.
 * The JSON reply decides between a success alert that closes the page and an alert showing the
 * server's message.
 */
using ZensaVik.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Employee_Apply_Leave : ContentPage
    {
        /// <summary>
        /// The initial 0 is always replaced by the constructor's argument, which may be null.
        /// </summary>
        private int? leave_allocation_id=0;

        public List<Attendance_Student_Leave_Student.Leave_Type_Details> _Leave_Type_Details = new List<Attendance_Student_Leave_Student.Leave_Type_Details>(){ new Attendance_Student_Leave_Student.Leave_Type_Details(){Name= "Sick Leave"},

        new Attendance_Student_Leave_Student.Leave_Type_Details() { Name = "Casual Leave" },

        new Attendance_Student_Leave_Student.Leave_Type_Details() { Name = "Other" } };

        public Attendance_Employee_Apply_Leave(int? Leave_Allocation_ID)
        {
            InitializeComponent();
            // Both dates start as today, so the request is valid even if no picker is touched.
            FromDate_PickerButton.Text = DateTime.Now.ToString("dd-MMM-yyyy");
            ToDate_PickerButton.Text = DateTime.Now.ToString("dd-MMM-yyyy");

            leave_allocation_id = Leave_Allocation_ID;
        }

        public async Task AddHR_Leave_Application(int? Leave_Allocation_ID)
        {
            try
            {
                HttpClient httpClient = new HttpClient();

                // Only Application_Content is URI-escaped, so the other values go in raw; a null
                // allocation id becomes an empty string, and Half_Full_Day is always sent empty.
                var response = await httpClient.PostAsync(App.ApiUrl + "api/MobileApp_Api_HRMS/AddHR_Leave_Application?Leave_Allocation_ID=" + Leave_Allocation_ID.ToString() +
                    "&Day_Session_From=" + cbDay_Session_From.Text +
                    "&Day_Session_To=" + cbDay_Session_To.Text +
                    "&Application_Content=" + Uri.EscapeDataString(Applicaton_Text_Editor.Text ?? "") +
                    "&From_Date=" + FromDate_PickerButton.Text +
                    "&To_Date=" + ToDate_PickerButton.Text +
                    "&User_ID=" + Convert.ToInt32(Application.Current.Properties["User_Id"]) +

                    "&Half_Full_Day=", null);

                var apiResponse = await response.Content.ReadAsStringAsync();
                // An empty reply deserializes to null, and reading Status then throws into the
                // catch below.
                Custom_PostStatus _PostStatus = JsonConvert.DeserializeObject<Custom_PostStatus>(apiResponse);

                if (_PostStatus.Status == true)
                {
                    await DisplayAlert("", "Leaves Applied!", "OK");
                    // Runs only after the alert is dismissed, returning to the previous page.
                    await Navigation.PopAsync(true);
                }
                else
                {
                    await DisplayAlert("",_PostStatus.Message, "OK");
                }
            }
            catch (Exception)
            {
                // Every failure lands here, including a missing User_Id property or an unparseable
                // reply, yet all show this connection message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        #region From_Date_Picke_Method

        // From Date Button Click
        private void From_Date_Picker(object sender, EventArgs e)
        {
            // Opening only shows the picker; the label changes in the OK handler.
            FromDatePicker.IsOpen = true;
        }

        /// <summary>
        /// To Date Picker Button Click
        /// </summary>
        // To Date Button Click
        private void To_Date_Picker(object sender, EventArgs e)
        {
            ToDatePicker.IsOpen = true;
        }

        /// <summary>
        /// From Date Picker Ok buttom Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FromDatePicker_OkButtonClicked(object sender, Syncfusion.XForms.Pickers.DateChangedEventArgs e)
        {
            // This label text becomes the From_Date parameter.
            FromDate_PickerButton.Text = string.Format("{0:dd-MMM-yyyy}", e.NewValue);

        }

        /// <summary>
        /// To Date Picker Ok buttom Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToDatePicker_OkButtonClicked(object sender, Syncfusion.XForms.Pickers.DateChangedEventArgs e)
        {
            ToDate_PickerButton.Text = string.Format("{0:dd-MMM-yyyy}", e.NewValue);
        }
        #endregion
        private async void Applybutton_Clicked(object sender, System.EventArgs e)
        {
            // The handler is async void, so AddHR_Leave_Application catches its own exceptions
            // rather than letting them escape.
            await AddHR_Leave_Application(leave_allocation_id);
        }

    }
}
