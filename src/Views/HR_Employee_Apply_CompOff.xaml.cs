/*
 * Lets an employee apply for a compensatory off against one attendance record and send it to the
 * HRMS API. The caller passes that record's id, date and status to the constructor, and the user,
 * institution and employee ids are read from the application properties when the page is created.
 * A date picker sets the single day being applied for, and the apply handler posts the form fields
 * to the AddCompOff endpoint. If the reply's status is true, the page confirms and removes itself
 * from the navigation stack; otherwise it shows the server's message or the exception's message.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HR_Employee_Apply_CompOff : ContentPage
    {
        /// <summary>
        /// These initializers run before the constructor, and the Properties indexer throws if a
        /// key is absent, so these values must be stored before this page is created.
        /// </summary>
        int User_ID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["User_Id"]);
        int Inst_ID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["Inst_ID"]);
        int Employee_ID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["Employee_ID"]);
        int AY_ID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["AY_ID"]);
        string ClientURL = App.ApiUrl;
        long? AttEmployee_ID = 0;
        string AttendanceDate = "";
        string AttendanceStatus = "";


        public HR_Employee_Apply_CompOff(long? Att_Employee_ID, string Attendance_Date, string Attendance_Status)
        {
            InitializeComponent();

            // Today is shown as the default, in the same dd-MMM-yyyy format the picker handler
            // writes, so From_Date and To_Date always reach the server in one format.
            Date_PickerButton.Text = DateTime.Now.ToString("dd-MMM-yyyy");
            AttEmployee_ID = Att_Employee_ID;
            AttendanceDate = Attendance_Date;
            AttendanceStatus = Attendance_Status;
        }
        private void From_Date_Picker(object sender, EventArgs e)
        {
            // Opening the popup only shows it; the chosen date comes back through
            // DatePicker_OkButtonClicked.
            DatePicker.IsOpen = true;
        }

        private void DatePicker_OkButtonClicked(object sender, Syncfusion.XForms.Pickers.DateChangedEventArgs e)
        {
            Date_PickerButton.Text = string.Format("{0:dd-MMM-yyyy}", e.NewValue);
        }

        private async void Applybutton_Clicked(object sender, EventArgs e)
        {
            int fullDay = 1;

            try
            {
                // Half a day is the default: any picker text other than exactly "Full Day",
                // including empty, sends 0.5, while "Full Day" sends 1.
                decimal? Days_Dur = Convert.ToDecimal(0.5);

                if (LeaveDuration_Picker.Text == "Full Day")
                {
                    Days_Dur = fullDay;
                }

                HttpClient client = new HttpClient();

                string url = ClientURL + "/api/MobileApp_Api_HRMS/AddCompOff";

                // From_Date and To_Date both take the button's text, so each application covers
                // one day, and Numberof_Days comes from the picker's session choice rather than
                // from the dates.
                var keyValues = new List<KeyValuePair<string, string>>
                          {
                            new KeyValuePair<string, string>("Inst_ID", Inst_ID.ToString()),
                            new KeyValuePair<string, string>("Employee_ID", Employee_ID.ToString()),
                            new KeyValuePair<string, string>("Att_Employee_ID", AttEmployee_ID.ToString()),
                            new KeyValuePair<string, string>("Application_Content", Applicaton_Text_Editor.Text.ToString()),
                            new KeyValuePair<string, string>("Application_Date", DateTime.Now.ToLongDateString()),
                            new KeyValuePair<string, string>("From_Date", Date_PickerButton.Text),
                            new KeyValuePair<string, string>("To_Date", Date_PickerButton.Text),
                            new KeyValuePair<string, string>("Created_By", User_ID.ToString()),
                            new KeyValuePair<string, string>("Creation_Date", DateTime.Now.ToLongDateString()),
                            new KeyValuePair<string, string>("Attendance_Date", AttendanceDate.ToString()),
                            new KeyValuePair<string, string>("Day_Session", LeaveDuration_Picker.Text),
                            new KeyValuePair<string, string>("Numberof_Days", Days_Dur.ToString()),
                            new KeyValuePair<string, string>("Attendance_Status", AttendanceStatus),
                          };

                var content = new FormUrlEncodedContent(keyValues);

                var response = await client.PostAsync(url, content);
                // The Status flag in the JSON reply, not the HTTP code, decides which branch runs.
                var result = Newtonsoft.Json.JsonConvert.DeserializeObject<Custom_PostStatus>(await response.Content.ReadAsStringAsync());

                if (result.Status == true)
                {
                    await DisplayAlert("", "Record Saved!", "OK");
                    // After a save the page closes and returns to the page that opened it.
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("", result.Message, "OK");
                }
            }
            catch (Exception ex)
            {
                // A failure while sending the request or reading the reply ends here, and its
                // message is shown with no retry.
                await DisplayAlert("Error!", ex.Message, "OK");
            }
        }
    }
}
