/*
 * Shows the signed-in user's support tickets in a Syncfusion list, with a radio group to filter by
 * status, a search box that matches on issue code, and swipe buttons to close a ticket or send a
 * reminder. Each load fetches the ticket list from App.ApiUrl, parses the JSON into
 * Custom_Support_Ticket items and sets it as the list's ItemsSource, showing No_Data_Stack when
 * the list is empty. When a user ID is not passed in, it is read from
 * Application.Current.Properties["User_Id"]. After a close, the page reloads with the status
 * currently checked in rgTickets.
 */
using ZensaVik.Models;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.ComponentModel;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZensaVik_Support : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Custom_Support_Tickets. Only the status-filtered load sets it.
        /// </summary>
        ObservableCollection<Custom_Support_Ticket> _Custom_Support_Ticket;

        /// <summary>
        /// The search box from the last text change. FilterSupportTickets reads its text each time
        /// the filter is refreshed.
        /// </summary>
        Entry searchEntry;

        public ZensaVik_Support(int? User_ID)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each set raises a property change. The filtered load sets it twice: once to an empty
        /// collection and again to the parsed result.
        /// </summary>
        public ObservableCollection<Custom_Support_Ticket> Custom_Support_Tickets
        {
            get
            {
               return _Custom_Support_Ticket;
            }
            set
            {
                _Custom_Support_Ticket = value;
                this.OnPropertyChanged("Custom_Support_Tickets");
            }
        }
        /// <summary>
        /// Loads every ticket for User_ID, newest Issue_Date first. Any exception, such as a failed
        /// request or bad JSON, is caught and dropped, so the page keeps whatever it showed before.
        /// </summary>
        public async void GetUserTickets(int? User_ID)
        {
            try
            { 
                List<Custom_Support_Ticket> tickets = new List<Custom_Support_Ticket>();
                HttpClient client = new HttpClient();
                string API = App.ApiUrl + "api/MobileApp_Api_CMR/GetUserTickets?User_ID= " + User_ID + " ";
                var response = await client.GetAsync(API);
                   tickets = (List<Custom_Support_Ticket>)JsonConvert.DeserializeObject(response.Content.ReadAsStringAsync().Result, typeof(List<Custom_Support_Ticket>));
                  tickets = tickets.OrderByDescending(a => a.Issue_Date).ToList();
                if (tickets.Count > 0)
                {
                    ListView_Support_Tickets.ItemsSource = tickets.ToList();
                }
                else
                   No_Data_Stack.IsVisible = true;
            }
            catch(Exception Ex)
            {
                
            }
            
        }

        /// <summary>
        /// Status-filtered load. Checked comes from the radio item's text, so it is matched against
        /// "Open" and "Closed". Any other text shows all tickets in ascending date order, while the
        /// two filtered cases sort descending.
        /// </summary>
        public async void GetUserTickets(int? User_ID,string Checked)
        {
            try
            {
                // A null User_ID falls back to the stored app property. A missing key throws, and
                // the catch below swallows that.
                User_ID = User_ID != null ? User_ID : Convert.ToInt32(Application.Current.Properties["User_Id"]);
                Custom_Support_Tickets = new ObservableCollection<Models.Custom_Support_Ticket>();
                HttpClient client = new HttpClient();
                string API = App.ApiUrl + "api/MobileApp_Api_CMR/GetUserTickets?User_ID= " + User_ID + " ";
                var response = await client.GetAsync(API);
                string content = response.Content.ReadAsStringAsync().Result;
                Custom_Support_Tickets = JsonConvert.DeserializeObject<ObservableCollection<Models.Custom_Support_Ticket>>(content);
                if (Custom_Support_Tickets.Count > 0)
                {
                    switch (Checked)
                    {
                        case "Open":
                            // Only the exact statuses "OPEN" and "Open" match here. A ticket with
                            // status "open" would show only under the default case.
                            ListView_Support_Tickets.ItemsSource = Custom_Support_Tickets.Where(a => a.Status == "OPEN" || a.Status == "Open").OrderByDescending(a => a.Issue_Date);
                            break;
                        case "Closed":
                            ListView_Support_Tickets.ItemsSource = Custom_Support_Tickets.Where(a => a.Status == "CLOSED" || a.Status == "Closed").OrderByDescending(a => a.Issue_Date);
                            break;
                        default:
                            ListView_Support_Tickets.ItemsSource = Custom_Support_Tickets.OrderBy(a => a.Issue_Date);
                            break;
                    }
                }
                else
                    No_Data_Stack.IsVisible = true;

            }
            catch(Exception Ex)
            {
                
            }
        }
        public async Task TicketClose(int? ZensaVik_Support_ID, int? User_ID)
        {
            try
            {
                HttpClient client = new HttpClient();
                // The query carries both the ticket ID and the user ID. The same URL is sent twice
                // below.
                string API = App.ApiUrl + "API/MobileApp_API_CMR/TicketClose?ZensaVik_Support_ID=" + ZensaVik_Support_ID + "&User_Id=" + User_ID; 

                // The GET response is discarded. Only the body of the following POST decides which
                // alert is shown.
                await client.GetAsync(API);
                var response = await client.PostAsync(API, null);
                string content = await response.Content.ReadAsStringAsync();
                // Only the body "true" is reported as closed; any other body shows the failure
                // message.
                if (content == "true")
                {
                    await DisplayAlert("Message", "The ticket has been closed!", "OK");
                }
                else
                {
                    await DisplayAlert("Message", "Ticket doesn't close!", "OK");
                }
            }
            catch (Exception)
            {
                // Unlike the load and reminder methods, a failure here still tells the user
                // through an alert.
                await DisplayAlert("Message", "Ticket doesn't close!", "OK");
            }
        }
        /// <summary>
        /// Posts a reminder and alerts on a "true" or other body. AY_ID and User_ID fall back to
        /// stored app properties when null. Exceptions are swallowed without an alert.
        /// </summary>
        public async void SendReminder(int? ZensaVik_Support_ID, int? User_ID,int? AY_ID)
        {
            try
            {
                AY_ID = AY_ID != null ? AY_ID : Convert.ToInt32(Application.Current.Properties["AY_ID"]);
                User_ID = User_ID != null ? User_ID : Convert.ToInt32(Application.Current.Properties["User_Id"]);
                HttpClient client = new HttpClient();
                string API = App.ApiUrl + "API/MobileApp_API_CMR/SendReminder?ZensaVik_Support_ID=" + ZensaVik_Support_ID + "&User_Id=" + User_ID + "&AY_ID=" + AY_ID;
                var response = await client.PostAsync(API, null);
                string content = await response.Content.ReadAsStringAsync();
                if (content == "true")
                {
                    await DisplayAlert("Success", "The reminder has been sent!", "OK");
                }
                else
                {
                    await DisplayAlert("Failure", "The reminder could not be sent!", "OK");
                }
                
            }
            catch (Exception Ex)
            {
                 
            }
        }

        private void ListView_Support_Tickets_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
        }

        private void ListView_Support_Tickets_Swiping(object sender, SwipingEventArgs e)
        {
        }

        /// <summary>
        /// Cancels the swipe for a ticket whose status is "CLOSED", "Closed" or "closed", so its
        /// close and reminder buttons cannot be revealed.
        /// </summary>
        private void ListView_Support_Tickets_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            Custom_Support_Ticket ticket = e.ItemData as ZensaVik.Models.Custom_Support_Ticket;
            if (ticket.Status == "CLOSED" || ticket.Status == "Closed" || ticket.Status == "closed")
            {
                e.Cancel = true;
            }
        }

        private void SfRadioGroup_CheckedChanged(object sender, Syncfusion.XForms.Buttons.CheckedChangedEventArgs e)
        {
            // Passing null makes the load use the stored user ID.
            GetUserTickets(null,e.CurrentItem.Text);
            
        }

        private void Tickets_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            searchEntry = sender as Entry;
            // DataSource is null until the list has items. Typing before that does not filter
            // anything.
            if (ListView_Support_Tickets.DataSource != null)
            {
                ListView_Support_Tickets.DataSource.Filter = FilterSupportTickets;
                ListView_Support_Tickets.DataSource.RefreshFilter();
            }
        }

        /// <summary>
        /// Case-insensitive substring match on Issue_Code. For example, "ab1" matches "XAB12". An
        /// empty search text matches every ticket, because any string contains "".
        /// </summary>
        private bool FilterSupportTickets(object obj)
        {
            if (searchEntry == null || searchEntry.Text == null)
                return true;
            if ((obj as Custom_Support_Ticket).Issue_Code.ToUpper().Contains(searchEntry.Text.ToUpper()))
                return true;
            return false;
        }

        private async void Button_Add_Support_Ticket_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ZensaVik_Add_Support_Ticket());
        }

        private async void btnCloseTicket_Clicked(object sender, EventArgs e)
        {
            // The swiped row's ticket comes from the button's CommandParameter.
            Custom_Support_Ticket support_Ticket = (sender as ImageButton).CommandParameter as Custom_Support_Ticket;
            await TicketClose(Convert.ToInt32(support_Ticket.ZensaVik_Support_ID), Convert.ToInt32(Application.Current.Properties["User_Id"]));
            // TicketClose is awaited, so this reload runs after the close request has finished
            // and lists the ticket as closed.
            GetUserTickets(null, rgTickets.CheckedItem.Text);
            // Resets the swipe on the list so the row no longer shows its swipe buttons.
            ListView_Support_Tickets.ResetSwipe(false);
        }

        private void btnReminder_Clicked(object sender, EventArgs e)
        {
            Custom_Support_Ticket support_Ticket = (sender as ImageButton).CommandParameter as Custom_Support_Ticket;
            // IDs are read from the app properties here, so SendReminder's own null fallbacks are
            // not used on this path. SendReminder is not awaited, so the swipe resets before its
            // alert appears.
            SendReminder(Convert.ToInt32(support_Ticket.ZensaVik_Support_ID), Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt32(Application.Current.Properties["AY_ID"]));
            ListView_Support_Tickets.ResetSwipe(false);
        }
    }
}
