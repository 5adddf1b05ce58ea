/*
 * Lets the user pick a file and raise a support ticket. Picking a file only puts a shortened form
 * of its name on lblFile. Raising the ticket builds a query URL from the severity and priority
 * texts, the escaped issue details and the stored user id, then POSTs it. Only a response body of
 * exactly "true" counts as success, and success closes the page.
 */
using Syncfusion.XForms.ComboBox;
using System;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZensaVik_Add_Support_Ticket : ContentPage
    {

        public ZensaVik_Add_Support_Ticket()
        {
            InitializeComponent();
        }
        async void File_TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                var filePicker = await FilePicker.PickAsync();
                // A cancelled pick returns null, which leaves the label as it was.
                if (filePicker == null)
                {
                    return;
                }

                // A 40-character name shows its first 16 characters, "....", then its last 10, so
                // 30 characters in all.
                if (filePicker.FileName.Length > 30)
                {
                    string File_Name = filePicker.FileName.Substring(0, 16);
                    lblFile.Text = File_Name + "...." + filePicker.FileName.Substring((filePicker.FileName.Length - 10));
                }
                else
                {
                    lblFile.Text = filePicker.FileName;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends the ticket as its siblings send theirs (TicketClose, SendReminder): everything in the
        /// query of a POST with no body. Only the picked file's name is kept, so no file goes with it.
        /// </summary>
        async void Button_Raise_Ticket_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                HttpClient client = new HttpClient();
                // Empty issue details are sent as an empty value.
                string API = App.ApiUrl + "API/MobileApp_API_CMR/AddTicket?Severity=" + Severity_Picker.Text + "&Priority=" + Priority_Picker.Text + "&Issue_Details=" + Uri.EscapeDataString(Issue_Details_Text_Editor.Text ?? "") + "&User_Id=" + Convert.ToInt32(Application.Current.Properties["User_Id"]);
                var response = await client.PostAsync(API, null);
                string content = await response.Content.ReadAsStringAsync();
                // The match is exact and case-sensitive, so "True" or a quoted "\"true\"" is
                // treated as failure.
                if (content == "true")
                {
                    await DisplayAlert("Success", "The ticket has been raised!", "OK");
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Failure", "The ticket could not be raised!", "OK");
                }
            }
            catch (Exception)
            {
                // A network error or a missing User_Id property ends here with the same alert as a
                // refused ticket.
                await DisplayAlert("Failure", "The ticket could not be raised!", "OK");
            }
        }
    }
}
