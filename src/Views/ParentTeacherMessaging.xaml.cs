/*
 * A Xamarin.Forms page that lets a parent message a child's class coordinator through the web API.
 * The constructor loads the user's children into the student combo. The selection handler uses the
 * chosen child's Allocation_ID to fill the coordinator combo and the message history. Sending
 * passes the text as query parameters and then reloads the history. The methods share the
 * "User_Id", "AY_ID" and "Role_ID" entries in Application.Current.Properties and the two combos'
 * selected values.
 */
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParentTeacherMessaging : ContentPage
    {
        public ParentTeacherMessaging(int? User_Id, long? AY_ID)
        {
            InitializeComponent();
            // GetStudentList is async void, so the constructor returns before the list arrives and
            // the page shows empty until then; its own catch handles failures.
            GetStudentList(User_Id, AY_ID);
        }
        public async void GetStudentList(int? User_Id, long? AY_ID)
        {
            try
            {
                HttpClient client = new HttpClient();
                // A null int? or long? turns into an empty string through ToString, so a missing
                // ID is sent as an empty query value rather than causing an error here.
                var GetStudent = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_User_ChildInfo/GetUserChildren?User_Id=" + User_Id.ToString() + "&AY_ID=" + AY_ID.ToString());
                // The body is read whatever the HTTP status is, so an error response usually fails
                // to deserialize and ends in the catch below.
                string serStudent = GetStudent.Content.ReadAsStringAsync().Result;

                List<StudentInfo> StudList = new List<StudentInfo>();
                var StudentListDeserialize = JsonConvert.DeserializeObject<List<StudentInfo>>(serStudent);
                StudList = StudentListDeserialize.ToList();

                StudentComboList.DataSource = StudList.ToList();
                // FirstOrDefault gives null for an empty list, so no child is preselected when the
                // user has no children.
                StudentComboList.SelectedItem = StudList.FirstOrDefault();
            }
            catch (Exception)
            {
                // Network failures, bad JSON and a null deserialized list all end here with the
                // same connection alert.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        public async void GetClassCoordinator(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            // Convert.ToInt64 of a null SelectedValue yields 0, not null, so with no selection the
            // check for a value above 0 below skips all loading.
            long? Allocation_ID = Convert.ToInt64(StudentComboList.SelectedValue);
            int User_Id = Convert.ToInt32(Application.Current.Properties["User_Id"]);
            try
            {
                
                // Refetches the children from the stored User_Id and AY_ID and takes the first
                // child's Allocation_ID; First throws on an empty list, which the outer catch
                // swallows.
                if (Allocation_ID == null)
                {
                    HttpClient client = new HttpClient();
                    var GetStudent = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_User_ChildInfo/GetUserChildren?User_Id=" + Convert.ToInt32(Application.Current.Properties["User_Id"]).ToString() + "&AY_ID=" + Convert.ToInt64(Application.Current.Properties["AY_ID"]).ToString());
                    string serStudent = GetStudent.Content.ReadAsStringAsync().Result;


                    List<StudentInfo> StudList = new List<StudentInfo>();
                    var StudentListDeserialize = JsonConvert.DeserializeObject<List<StudentInfo>>(serStudent);
                    StudList = StudentListDeserialize.ToList();

                    Allocation_ID = StudList.First().Allocation_ID;
                }


                // Only a positive Allocation_ID loads coordinators and history; otherwise both
                // controls keep whatever they showed before.
                if (Allocation_ID > 0)
                {
                    HttpClient client = new HttpClient();
                    var GetClassCoord = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_CMR/GetClassCoordinators_Allocation_ID?Allocation_ID=" + Allocation_ID);
                    string serClassCoord = GetClassCoord.Content.ReadAsStringAsync().Result;

                    List<Custom_Employee> CCList = new List<Custom_Employee>();
                    var CCDeserialize = JsonConvert.DeserializeObject<List<Custom_Employee>>(serClassCoord);
                    CCList = CCDeserialize.ToList();

                    ClasCoordinatorComboList.DataSource = CCList.ToList();
                    // First throws on an empty coordinator list, which skips the history load
                    // entirely and ends silently in the outer catch.
                    ClasCoordinatorComboList.SelectedItem = CCList.First();

                    try
                    {
                        // Clearing first means a failed fetch leaves the list empty instead of
                        // showing the previous child's messages.
                        HistoricMessages.ItemsSource = null;
                        HttpClient client1 = new HttpClient();
                        var GetPTMMessages = await client1.GetAsync(App.ApiUrl + "API/MobileApp_Api_ParentTeacherMessaging/GetPTM_Messages?User_ID=" + Convert.ToInt32(Application.Current.Properties["User_Id"]).ToString() + "&Allocation_ID=" + Allocation_ID);
                        string serPTMMessages = GetPTMMessages.Content.ReadAsStringAsync().Result;

                        List<Custom_PTM> PTMList = new List<Custom_PTM>();
                        var PTMDeserialize = JsonConvert.DeserializeObject<List<Custom_PTM>>(serPTMMessages);
                        PTMList = PTMDeserialize.ToList();
                        foreach (var messages in PTMList)
                        {
                            // A null MessageSendToMe gets the first background string and any
                            // other value gets the second, which sets the two message directions
                            // apart.
                            if (messages.MessageSendToMe == null)
                            {
                                messages.BG = "#1E90FF";
                            }
                            else { messages.BG = "#42426F"; }
                        }
                        HistoricMessages.ItemsSource = PTMList;
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch(Exception ex)
            {
                
            }

        }

        /// <summary>
        /// The send runs in its own try, and the history reload that follows always runs, whether
        /// or not the send succeeded.
        /// </summary>
        public async void SendMessageParentToTeacher(Object sender, EventArgs e)
        {
            

            long? Allocation_ID = Convert.ToInt64(StudentComboList.SelectedValue);
            long? Employee_ID = Convert.ToInt64(ClasCoordinatorComboList.SelectedValue);
            // Topic is the current user's ID as text, taken unconverted from the stored property.
            string Topic = Application.Current.Properties["User_Id"].ToString();

            try
            {
                HttpClient client = new HttpClient();
                // Only the message text is escaped, and a null text is sent as an empty string;
                // the numeric IDs are concatenated as is, with 0 when a combo has no selection.
                var ChatMessageCheck = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_ParentTeacherMessaging/SendParentTeacherMessage_fromParent?Allocation_ID=" + Allocation_ID
                                                                            + "&Employee_ID=" + Employee_ID
                                                                            + "&From_User_ID=" + Convert.ToInt32(Application.Current.Properties["User_Id"]).ToString()
                                                                            + "&Message=" + Uri.EscapeDataString(Message.Text ?? "") + "&Topic="+ Topic);

                string serPTMChat = ChatMessageCheck.Content.ReadAsStringAsync().Result;

                List<CustomStatus> StatusList = new List<CustomStatus>();
                var StatusDeserialize = JsonConvert.DeserializeObject<List<CustomStatus>>(serPTMChat);
                StatusList = StatusDeserialize.ToList();

                // The input is cleared only when exactly one returned entry has either status
                // text; any other response keeps the text so the user can send it again.
                if (StatusList.Where(a => a.Status == "Message Sent").Count() == 1)
                {
                    Message.Text = "";
               
                }
                else if (StatusList.Where(a => a.Status == "Status Saved").Count() == 1)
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
                // Same reload and colouring as in GetClassCoordinator, for the Allocation_ID that
                // was just used to send.
                HistoricMessages.ItemsSource = null;
                int User_Id = Convert.ToInt32(Application.Current.Properties["User_Id"]);
                HttpClient client1 = new HttpClient();
                var GetPTMMessages = await client1.GetAsync(App.ApiUrl + "API/MobileApp_Api_ParentTeacherMessaging/GetPTM_Messages?User_ID=" + Convert.ToInt32(Application.Current.Properties["User_Id"]).ToString() + "&Allocation_ID=" + Allocation_ID);
                string serPTMMessages = GetPTMMessages.Content.ReadAsStringAsync().Result;

                List<Custom_PTM> PTMList = new List<Custom_PTM>();
                var PTMDeserialize = JsonConvert.DeserializeObject<List<Custom_PTM>>(serPTMMessages);
                PTMList = PTMDeserialize.ToList();

                foreach (var messages in PTMList)
                {
                    if (messages.MessageSendToMe == null)
                    {
                        messages.BG = "#1E90FF";
                    }
                    else { messages.BG = "#42426F"; }
                }

                HistoricMessages.ItemsSource = PTMList;
            }
            catch (Exception ex)
            {

            }
        }
        protected override bool OnBackButtonPressed()
        {
            long? Role_ID = Convert.ToInt64(Application.Current.Properties["Role_ID"]);
            // Pushes a new Modules page built from the stored Role_ID instead of popping this
            // page; PushAsync is not awaited.
            Navigation.PushAsync(new Modules(Role_ID));
            // Returning true stops the platform's default back navigation.
            return true;
        }
    }
}
