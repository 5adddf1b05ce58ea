/*
 * Code-behind for a page where a staff user picks a student and one of the student's guardians,
 * reads their message history and sends new messages. The constructor starts loading the student
 * list, and choosing a student loads that student's guardians and the message history for the
 * signed-in user. Sending posts the message as query-string parameters and then reloads the
 * history with the same request the student handler uses. The handlers read the signed-in user's
 * id and academic year from Application.Current.Properties rather than from the constructor
 * arguments. The history items get one of two background colors depending on whether a message was
 * sent to the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.ComboBox;
using ZensaVik.Models;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeacherParentMessaging : ContentPage
    {
        public TeacherParentMessaging(int? User_Id, long? AY_ID)
        {
            InitializeComponent();
            // GetStudentList is async void and is not awaited, so the constructor returns before
            // the combo box is filled.
            GetStudentList(User_Id, AY_ID);
        }
        public async void GetStudentList(int? User_Id, long? AY_ID)
        { 
            try
            {
                var client = new HttpClient();
                string content = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_CMR/GetStudentInfo_Coordinator?User_Id=" + User_Id + "&AY_ID=" + AY_ID)).Content.ReadAsStringAsync().Result;
                List<StudentInfo> obj = new List<StudentInfo>();
                obj = JsonConvert.DeserializeObject<List<StudentInfo>>(content);
                StudentComboList.DataSource = obj.ToList();

                if (obj.Count() > 0)
                {
                    // Preselecting the first student gives the page a starting selection whenever
                    // the list is not empty.
                    StudentComboList.SelectedItem = obj.First();
                }
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        /// <summary>
        /// Shaped as a combo box selection-changed handler; it uses the combo's current
        /// SelectedValue rather than anything in the event arguments.
        /// </summary>
        public async void GetGuardain(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            // Convert.ToInt64 turns a null SelectedValue into 0, so with nothing selected
            // Allocation_ID is 0 and the block guarded by the "> 0" test below is skipped.
            long? Allocation_ID = Convert.ToInt64(StudentComboList.SelectedValue);
            int? User_Id = Convert.ToInt32(Application.Current.Properties["User_Id"]);
            long? AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
            try
            {
                if (Allocation_ID == null)
                {
                    var client1 = new HttpClient();
                    string content = (await client1.GetAsync(App.ApiUrl + "API/MobileApp_Api_CMR/GetStudentInfo_Coordinator?User_Id=" + User_Id+ "&AY_ID=" + AY_ID)).Content.ReadAsStringAsync().Result;
                    List<StudentInfo> obj1 = new List<StudentInfo>();
                    obj1 = JsonConvert.DeserializeObject<List<StudentInfo>>(content);

                    if (obj1.Count() > 0)
                    {
                        Allocation_ID = obj1.First().Allocation_ID;
                    }
                }
                if (Allocation_ID > 0)
                {
                    var client = new HttpClient();
                    string content1 = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_CMR/GetGuardian_Allocation_ID?Allocation_ID=" + Allocation_ID)).Content.ReadAsStringAsync().Result;
                    List<GuardianInfo> obj2 = new List<GuardianInfo>();
                    obj2 = JsonConvert.DeserializeObject<List<GuardianInfo>>(content1);
                    GuardianInfoComboList.DataSource = obj2.ToList();
                    // The first guardian is preselected, so sending works without a guardian being
                    // picked by hand.
                    GuardianInfoComboList.SelectedItem = obj2.First();

                    try
                    {
                        // Clearing ItemsSource first means a failed load leaves the list empty
                        // rather than showing the previous student's messages.
                        HistoricMessages.ItemsSource = null;
                        var client2 = new HttpClient();
                        string content2 = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_ParentTeacherMessaging/GetPTM_Messages?User_ID=" + Convert.ToInt32(Application.Current.Properties["User_Id"])+ "&Allocation_ID=" + Allocation_ID)).Content.ReadAsStringAsync().Result;
                        List<Custom_PTM> obj3 = new List<Custom_PTM>();
                        obj3 = JsonConvert.DeserializeObject<List<Custom_PTM>>(content2);
                        // A null MessageSendToMe gets the first color and any other value gets the
                        // second, so the two directions of conversation look different.
                        foreach (var items in obj3)
                        {
                            if (items.MessageSendToMe == null)
                            {
                                items.BG = "#1E90FF";
                            }
                            else
                            {
                                items.BG = "#42426F";
                            }
                        }
                        HistoricMessages.ItemsSource = obj3;
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Sends the typed text to the selected guardian for the selected student, then refreshes
        /// the history in a separate try block. The refresh runs even when sending threw.
        /// </summary>
        public async void SendMessageTeacherToParent(object sender, EventArgs e)
        {
            long? Allocation_ID = Convert.ToInt64(StudentComboList.SelectedValue);
            // As with the student, no guardian selection gives 0 here.
            long? G_ID = Convert.ToInt64(GuardianInfoComboList.SelectedValue);
            // The Topic parameter is the signed-in user's id as a string, the same value sent as
            // From_User_ID.
            string Topic = Application.Current.Properties["User_Id"].ToString();
            var client = new HttpClient();
            try
            {
                string content3 = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_ParentTeacherMessaging/SendParentTeacherMessage_fromFaculty?Allocation_ID="
                    + Allocation_ID + "&Guardian_ID=" 
                    + G_ID + "&From_User_ID="
                    + Convert.ToInt32(Application.Current.Properties["User_Id"]) + "&Message=" 
                    + Uri.EscapeDataString(Message.Text ?? "") + "&Topic="
                    + Topic)).Content.ReadAsStringAsync().Result;
                List<CustomStatus> obj4 = new List<CustomStatus>();
                obj4 = JsonConvert.DeserializeObject<List<CustomStatus>>(content3);
                // The box is cleared only when exactly one status row reads "Message Sent" or
                // "Status Saved". Any other reply leaves the text so it can be sent again.
                if (obj4.Where(a => a.Status == "Message Sent").Count() == 1)
                {
                    Message.Text = "";
                }
                else if (obj4.Where(a => a.Status == "Status Saved").Count() == 1)
                {
                    Message.Text = "";
                }
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
            try
            {
                // Clearing the list before the request means a failed refresh leaves the history
                // blank.
                HistoricMessages.ItemsSource = null;
                var client2 = new HttpClient();
                string content2 = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_ParentTeacherMessaging/GetPTM_Messages?User_ID=" + Convert.ToInt32(Application.Current.Properties["User_Id"])+ "&Allocation_ID=" + Allocation_ID)).Content.ReadAsStringAsync().Result;
                List<Custom_PTM> obj3 = new List<Custom_PTM>();
                obj3 = JsonConvert.DeserializeObject<List<Custom_PTM>>(content2);
                foreach(var items in obj3)
                {
                    if(items.MessageSendToMe == null)
                    {
                        items.BG = "#1E90FF";
                    }
                    else
                    {
                        items.BG = "#42426F";
                    }
                }
                HistoricMessages.ItemsSource = obj3;
            }
            catch (Exception ex)
            {
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Back goes to the Modules page built for the stored role id, shown modally without
            // its own back button or navigation bar.
            Modules mod = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(mod, false);
            NavigationPage.SetHasNavigationBar(mod, false);
            Navigation.PushModalAsync(mod);
            // Returning true stops the platform's default back navigation, so only the Modules
            // page is shown.
            return true;
        }
    }
}
