/*
 * Code-behind for a page where each date or time button opens its matching picker, and that
 * picker's OK event writes the chosen value back as the button's text. The constructor hands the
 * page's Navigation to the view model.
 */
using ZensaVik.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Pickers;

namespace ZensaVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HR_OD_Duty_Add_Request : ContentPage
    {
        public HR_OD_Duty_Add_Request()
        {
            InitializeComponent();

            BindingContext = new HR_OD_Duty_Add_Request_ViewModel(Navigation);
        }

        private void Applybutton_Clicked(object sender, EventArgs e)
        {

        }

        private void ToDatePicker_OkButtonClicked(object sender, Syncfusion.XForms.Pickers.DateChangedEventArgs e)
        {
            // Shows a two-digit day, the culture's abbreviated month name and a four-digit year,
            // joined by hyphens.
            ToDate_PickerButton.Text = string.Format("{0:dd-MMM-yyyy}", e.NewValue);
        }

        private void FromDatePicker_OkButtonClicked(object sender, Syncfusion.XForms.Pickers.DateChangedEventArgs e)
        {
            try
            {
                FromDate_PickerButton.Text = string.Format("{0:dd-MMM-yyyy}", e.NewValue);
            }
            catch (Exception)
            {
            }
        }

        private void ToDate_PickerButton_Clicked(object sender, EventArgs e)
        {
            // The button only opens the picker; its text changes later in the OK handler.
            ToDatePicker.IsOpen = true;
        }

        private void FromDate_PickerButton_Clicked(object sender, EventArgs e)
        {
            FromDatePicker.IsOpen = true;
        }

        private void FromTime_Picker_OkButtonClicked(object sender, TimeChangedEventArgs e)
        {
            try
            {
                string timeText = e.NewValue.ToString();
                // Keeps the first five characters, so "09:30:00" shows as "09:30". Shorter text
                // throws, and the catch leaves the button unchanged.
                FromTime_PickerButton.Text = timeText.Substring(0, 5);
            }
            catch (Exception)
            {
            }
        }

        private void ToTime_Picker_OkButtonClicked(object sender, TimeChangedEventArgs e)
        {
            string timeText = e.NewValue.ToString();
            // This handler has no try block, so text shorter than five characters throws out of
            // it.
            ToTime_PickerButton.Text = timeText.Substring(0, 5);
        }

        private void FromTime_PickerButton_Clicked(object sender, EventArgs e)
        {
            FromTime_Picker.IsOpen = true;
        }

        private void ToTime_PickerButton_Clicked(object sender, EventArgs e)
        {
            ToTime_Picker.IsOpen = true;
        }
    }
}
