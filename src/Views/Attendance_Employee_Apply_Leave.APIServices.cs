/*
 * Collects a leave request from two date pickers, two day-session selectors and a reason editor.
 * Tapping apply checks the inputs, maps the session labels to short codes, confirms the device is
 * online and sends everything through APIServices. A success status shows a confirmation and
 * pushes the employee attendance home page. Failure or no connection shows an alert and leaves
 * this page open for another try.
 */
using Plugin.Connectivity;
using ZensaVik.CustomCallBack;
using ZensaVik.Services;
using Syncfusion.XForms.Pickers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DateChangedEventArgs = Syncfusion.XForms.Pickers.DateChangedEventArgs;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Employee_Apply_Leave : ContentPage
    {
        public Attendance_Employee_Apply_Leave()
        { 
        	InitializeComponent();
        }

        //start DatePicker
        void FromDatePicker_OkButtonClicked(object sender, DateChangedEventArgs e)
        {

            var selectedDate = e.NewDate;
        }

        //start DatePicker
        void ToDatePicker_OkButtonClicked(object sender, DateChangedEventArgs e)
        {
            var selectedDate = e.NewDate;
        }

        //end DatePicker
        async void Applybutton_Clicked(object sender, EventArgs e)
        {
            // Checks run in this fixed order, so each tap reports only the first missing input and
            // sends nothing.
            if (this.FromDatePicker.SelectedDate == null)
            {
                await DisplayAlert("Zensavik", "Please select the From date", "OK");
            }
            else if (this.ToDatePicker.SelectedDate == null)
            {
                await DisplayAlert("Zensavik", "Please select the To date", "OK");
            }
            else if (cbDay_Session_From.SelectedItem == null)
            {
                await DisplayAlert("Zensavik", "Please select the day session from", "OK");
            }
            else if (cbDay_Session_To.SelectedItem == null)
            {
                await DisplayAlert("Zensavik", "Please select the day session to", "OK");
            }
            else if (string.IsNullOrWhiteSpace(Applicaton_Text_Editor.Text))
            {
                await DisplayAlert("Zensavik", "Please enter the reason", "OK");
            }
            else
            {
                // Each code starts empty, so a selector whose Text is neither "First Half" nor
                // "Second Half" sends an empty string.
                var cbDay_Session_Fromval = "";
                var cbDay_Session_Toval = "";

                if (cbDay_Session_From.Text == "First Half")
                {
                    cbDay_Session_Fromval = "FN";
                }
                if (cbDay_Session_From.Text == "Second Half")
                {
                    cbDay_Session_Fromval = "AN";
                }
                if (cbDay_Session_To.Text == "First Half")
                {
                    cbDay_Session_Toval = "FN";
                }
                if (cbDay_Session_To.Text == "Second Half")
                {
                    cbDay_Session_Toval = "AN";
                }

                    if (CrossConnectivity.Current.IsConnected == true)
                    {
                        // The label reads Loading during the call and is set back to Apply only on
                        // the failure branch, because success navigates away.
                        Applybutton.Text = "Loading";
                        // Convert.ToString turns both dates into strings in the current culture's
                        // format, so that format depends on the device's settings.
                        var result = await APIServices.SendEmployee_Apply_Leave(Convert.ToString(this.FromDatePicker.SelectedDate), Convert.ToString(this.ToDatePicker.SelectedDate), cbDay_Session_Fromval, cbDay_Session_Toval, Applicaton_Text_Editor.Text);

                        // Lowercasing the status means "Success" or "SUCCESS" also count as
                        // success.
                        if ((result.StatusCode.ToString()).ToLower() == "success")
                        {
                            await DisplayAlert("Zensavik", "Applied leave submitted successfully", "OK");
                            await Navigation.PushAsync(new Attendance_Employee_Home(), true);
                        }
                        else
                        {
                            await DisplayAlert("Zensavik", "Unable to submit apply leave, Please try again later", "OK");
                            Applybutton.Text = "Apply";
                            return;
                        }
                    }
                    else
                    {
                        // This branch never changed the button text, so there is nothing to
                        // restore before returning.
                        await DisplayAlert("Zensavik", "You're Offline, Please check your connection!", "OK");
                        return;
                    }
            }
        }

        /// <summary>
        /// Tapping the From field opens its picker, and Applybutton_Clicked later reads the chosen
        /// date from SelectedDate.
        /// </summary>
        private void From_Date_Picker(object sender, EventArgs e)
		{
            FromDatePicker.IsOpen = true;
		}

        private void To_Date_Picker(object sender, EventArgs e)
        {
            ToDatePicker.IsOpen = true;
        }
    }
}
