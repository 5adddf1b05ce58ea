/*
 * Builds the side menu of a master-detail page from the modules a web API returns for the current
 * role, and swaps the detail pane when a menu entry is tapped. The constructor puts a
 * ModulesDetail page in the detail pane. When the device is online, it also loads the XAML and
 * passes the stored Role_ID to GetModules, which fetches JSON, sets icons for a few module names
 * and binds the resulting entries. GetModuleDashboard matches the tapped entry's title against the
 * role name or employee id captured at construction, then builds the chosen page from ids kept in
 * Application.Current.Properties. Both handlers are async void, so the constructor does not wait
 * for the menu to load.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Newtonsoft.Json.Linq;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)] //Compile
    public partial class Modules : MasterDetailPage
    {
        /// <summary>
        /// Field initializers run before the constructor body, so a missing Role_Name key or a null
        /// value throws here, outside the constructor's try/catch.
        /// </summary>
        private String CurrentRole = Application.Current.Properties["Role_Name"].ToString();
        /// <summary>
        /// Convert.ToInt64 turns a stored null into 0, and the employee-only branches in
        /// GetModuleDashboard treat 0 as "not an employee"; a stored "15" becomes 15, and a
        /// non-numeric string throws FormatException.
        /// </summary>
        private long? Employee_ID = Convert.ToInt64(Application.Current.Properties["Employee_ID"]);
        /// <summary>
        /// Read the same way as Employee_ID, so a stored null becomes 0.
        /// </summary>
        private long? Student_ID = Convert.ToInt64(Application.Current.Properties["Student_ID"]);
        public Modules(long? Role_ID)
        {
            // Hides the back arrow so the user cannot navigate back to the login screen from the
            // menu page.
            NavigationPage.SetHasBackButton(this, false);
            try
            {
                // Only an online device loads the XAML and requests modules; offline, the detail
                // page is set but no menu request is made.
                if (CrossConnectivity.Current.IsConnected)
                {
                    InitializeComponent();
                    Detail = new NavigationPage(new ModulesDetail());
                    IsPresented = false;
                    NavigationPage.SetHasBackButton(this, false);
                    // The role id sent to the server is read from the shared properties. After a
                    // logout stores null there, Convert.ToInt64 yields 0, and GetModules sends the
                    // user to login.
                    var Role = Application.Current.Properties["Role_ID"];
                    GetModules(Convert.ToInt64(Role));
                }
                else
                {
                    // Offline is reported only to the console; the user sees the plain detail page
                    // with no alert.
                    Console.WriteLine("Dear User, please check your internet connection!");
                    Detail = new NavigationPage(new ModulesDetail());
                }

            }
            catch (Exception ex)
            {
                // A constructor cannot await, so the alert is started without waiting; its text
                // appends the exception message.
                DisplayAlert("ERROR!", "Dear User, there is an error!" + ex.Message, "OK");
            }
        }

        /// <summary>
        /// A null Role_ID makes the lifted "&gt; 0" comparison false, so null, zero and negative
        /// ids all take the login path. Any exception is caught here because an async void method
        /// cannot pass errors to its caller.
        /// </summary>
        public async void GetModules(long? Role_ID)
        {
            try
            {
                if (Role_ID > 0)
                {
                    HttpClient httpClient = new HttpClient();
                    // The role id goes in the query string. The status code is not checked, so any
                    // response body goes to the deserializer.
                    var response = await httpClient.GetAsync(App.ApiUrl + "API/MobileApp_Api_Modules/GetAccessibleModules?Role_ID=" + Role_ID);
                    // Headers are awaited above; the body is then read by blocking on the task's
                    // Result.
                    string Result = response.Content.ReadAsStringAsync().Result;
                    var menuItems = new List<ModulesMenuItem>();

                    // Expects a JSON array of Module_Master. A body of "null" or an empty body
                    // deserializes to null, so the foreach throws and the catch below shows the
                    // connection alert.
                    var modules = JsonConvert.DeserializeObject<List<Module_Master>>(Result);

                    // Entries keep the icon sent by the server unless their name exactly matches,
                    // case-sensitively, one of the five names below, which get a bundled image
                    // instead.
                    foreach (var item in modules)
                    {
                        if (item.Module_Name == "LogOut")
                        {
                            item.Module_Icon = "LogOut.png";
                        }

                        if (item.Module_Name == "About")
                        {
                            item.Module_Icon = "About.png";
                        }

                        if (item.Module_Name == "Dashboard")
                        {
                            item.Module_Icon = "Dashboard.png";
                        }

                        if (item.Module_Name == "ZensaVik Meet")
                        {
                            item.Module_Icon = "QCR.png";
                        }

                        if (item.Module_Name == "Student's Diary")
                        {
                            item.Module_Icon = "ChatRoom.png";
                        }

                        // The module name becomes Title, and Title is the only key
                        // GetModuleDashboard uses to choose a page, so renaming a module on the
                        // server changes where its menu entry leads.
                        menuItems.Add(new ModulesMenuItem { Title = item.Module_Name, Id = item.Module_Id, Module_Icon = item.Module_Icon });
                    }
                    // The list is not observable, so replacing ItemsSource is how the menu shows
                    // new entries.
                    MenuItemsListView.ItemsSource = menuItems.ToList();
                    MenuItemsListView.MinimumHeightRequest = 30;
                    // With User_Name "Sam" and AY_Caption "Term 1" this shows "Welcome Sam!! (Term
                    // 1)". A missing User_Name key throws and lands in the catch below.
                    Welcome.Text = "Welcome " + Application.Current.Properties["User_Name"].ToString() + "!! (" + Application.Current.Properties["AY_Caption"] + ")";
                }
                else
                {
                    // Clears the session ids before login so a later Modules page reads Role_ID as
                    // 0 and returns here again instead of loading a menu.
                    Application.Current.Properties["User_Id"] = null;
                    Application.Current.Properties["Role_ID"] = null;
                    var logInPage = new NavigationPage(new LogIn());
                    NavigationPage.SetHasBackButton(logInPage, false);
                    // The login page is pushed modally, so it covers this page instead of joining
                    // its navigation stack.
                    await this.Navigation.PushModalAsync(new NavigationPage(logInPage));
                }

            }
            catch (Exception ex)
            {
                // Every failure in this method, including parse errors and missing properties,
                // shows the same connectivity message; the exception itself is not shown.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection.!", "OK");
            }

        }

        /// <summary>
        /// Branches are tested in order and the first match wins. A user with role "Parent" and a
        /// positive Employee_ID who taps "Time Table" gets TimeTable_Parent, because that branch
        /// comes before the employee one. A title with no matching branch leaves the detail pane
        /// unchanged.
        /// </summary>
        public async void GetModuleDashboard(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as ModulesMenuItem;

            if (item.Title == "HRM" && CurrentRole == "HR-Head" && Employee_ID > 0)
            {
                // The HR attendance page takes the academic year, institute and user ids. They are
                // converted from the shared properties, where a null becomes 0.
                this.Detail = new NavigationPage(new NavigationPage(new HR_Employee_Attendance(Convert.ToInt64(Application.Current.Properties["AY_ID"]), Convert.ToInt64(Application.Current.Properties["Inst_ID"]), Convert.ToInt32(Application.Current.Properties["User_Id"]))));
                this.IsPresented = false;
            }
            else if (item.Title == "Class Information" && Employee_ID > 0)
            {

                // Setting TargetType on the tapped entry records the page type that
                // Activator.CreateInstance then builds.
                item.TargetType = typeof(Dashboard_Class_Information);
                // Activator.CreateInstance picks a constructor by the runtime types of the
                // arguments, so Dashboard_Class_Information needs one taking (int, int). A
                // mismatch throws MissingMethodException, which this async void handler does not
                // catch.
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["AY_ID"]), Convert.ToInt32(Application.Current.Properties["Employee_ID"]));
                page.Title = item.Title;
                // Wrapping the page in a NavigationPage gives it a navigation bar and its own back
                // stack inside the detail pane.
                Detail = new NavigationPage(page);
                // Closing the drawer after the swap lets the new page show at once.
                this.IsPresented = false;

            }
            else if (item.Title == "Student Information" && CurrentRole == "Parent")
            {

                item.TargetType = typeof(StudentInfo_Parent);
                // Most branches pass (int User_Id, long AY_ID), so each target page must have a
                // constructor with exactly those runtime types.
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "HRM" && CurrentRole == "Trust")
            {
                // The Trust role reaches the same HR attendance page with the same arguments,
                // without the employee-id check of the HR-Head branch.
                this.Detail = new NavigationPage(new NavigationPage(new HR_Employee_Attendance(Convert.ToInt64(Application.Current.Properties["AY_ID"]), Convert.ToInt64(Application.Current.Properties["Inst_ID"]), Convert.ToInt32(Application.Current.Properties["User_Id"]))));
                this.IsPresented = false;
            }
            else if (item.Title == "Student Information" && CurrentRole == "Student")
            {

                item.TargetType = typeof(StudentInfo_Student);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Attendance" && CurrentRole == "Parent")
            {

                item.TargetType = typeof(Attendance_Parent);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Attendance" && CurrentRole == "Student")
            {

                item.TargetType = typeof(Attendance_Student);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Fees" && CurrentRole == "Parent")
            {

                item.TargetType = typeof(Fees_Parent);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Fees" && CurrentRole == "Student")
            {

                item.TargetType = typeof(FeesDashboard_Student);
                // Unlike the other student pages, the fees dashboard is keyed by the stored
                // Student_ID rather than User_Id.
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["Student_ID"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Online Class Room" && CurrentRole == "Student")
            {

                item.TargetType = typeof(Online_Class_Room_Student);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Notices")
            {

                item.TargetType = typeof(Notices);
                // Notices open for every role and receive the role id and institute id, not the
                // user id.
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["Role_ID"]), Convert.ToInt64(Application.Current.Properties["Inst_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Time Table" && CurrentRole == "Parent")
            {

                item.TargetType = typeof(TimeTable_Parent);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Time Table" && Employee_ID > 0)
            {

                // Reached by any user with a positive Employee_ID whose role did not match the
                // parent branch above.
                item.TargetType = typeof(Time_Table_Faculty);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Attendance" && Employee_ID > 0)
            {

                item.TargetType = typeof(Attendance_Faculty);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Assignment" && Employee_ID > 0)
            {

                item.TargetType = typeof(Assignment_Faculty);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Session Planning" && Employee_ID > 0)
            {

                item.TargetType = typeof(Session_Plan_Faculty);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Student's Diary" && CurrentRole == "Parent")
            {

                // The same "Student's Diary" title leads to a parent-side or a teacher-side
                // messaging page, depending on the role or employee id.
                item.TargetType = typeof(ParentTeacherMessaging);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Student's Diary" && Employee_ID > 0)
            {

                item.TargetType = typeof(TeacherParentMessaging);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Time Table" && CurrentRole == "Student")
            {

                item.TargetType = typeof(TimeTable_Student);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Assignment" && CurrentRole == "Parent")
            {

                item.TargetType = typeof(Assignment_ParentRole);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Quiz" && CurrentRole == "Student")
            {

                item.TargetType = typeof(Quiz_Student);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Assignment" && CurrentRole == "Student")
            {

                item.TargetType = typeof(Assignment_StudentRole);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Examination" && CurrentRole == "Parent")
            {

                item.TargetType = typeof(Exam_Dashboard_ParentView);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "HRMS")
            {
                item.TargetType = typeof(Module_Detail);
                // Role_Name is passed as the stored object with no conversion, so Module_Detail is
                // matched on that value's runtime type plus the string title.
                var page = (Page)Activator.CreateInstance(item.TargetType, Application.Current.Properties["Role_Name"], item.Title);
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;
            }
            else if (item.Title == "Dashboard" && CurrentRole == "Trust")
            {
                item.TargetType = typeof(Dashboard_Trust);
                // The trust dashboard takes only the user id, so its constructor must accept a
                // single int.
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;
            }
            else if (item.Title == "Institute Information" && CurrentRole == "Trust")
            {
            }
            else if (item.Title == "ZensaVik Meet" && CurrentRole == "Student")
            {

                item.TargetType = typeof(ZensaVik_Meet_Student);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]), Convert.ToInt64(Application.Current.Properties["AY_ID"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "Support Ticket" && CurrentRole != "Student")
            {
                // Support tickets are offered to every role except Student and receive only the
                // user id.
                item.TargetType = typeof(ZensaVik_Support);
                var page = (Page)Activator.CreateInstance(item.TargetType, Convert.ToInt32(Application.Current.Properties["User_Id"]));
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "About")
            {

                item.TargetType = typeof(About);
                // About is built with its parameterless constructor.
                var page = (Page)Activator.CreateInstance(item.TargetType);
                page.Title = item.Title;
                Detail = new NavigationPage(page);
                this.IsPresented = false;

            }
            else if (item.Title == "LogOut")
            {

                // Only User_Id and Role_ID are cleared; other session keys such as Role_Name and
                // Employee_ID keep their values.
                Application.Current.Properties["User_Id"] = null;
                Application.Current.Properties["Role_ID"] = null;
                var logInPage = new LogIn();
                NavigationPage.SetHasBackButton(logInPage, false);
                // Shown modally so the login screen covers the whole master-detail page.
                await this.Navigation.PushModalAsync(new LogIn());
            }

        }

        /// <summary>
        /// Holds a fixed observable list of five placeholder entries with ids 0 to 4.
        /// </summary>
        private class ModulesMasterViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<ModulesMenuItem> MenuItems { get; set; }

            public ModulesMasterViewModel()
            {
                MenuItems = new ObservableCollection<ModulesMenuItem>(new[]
                {
                    new ModulesMenuItem { Id = 0, Title = "Page 1" },
                    new ModulesMenuItem { Id = 1, Title = "Page 2" },
                    new ModulesMenuItem { Id = 2, Title = "Page 3" },
                    new ModulesMenuItem { Id = 3, Title = "Page 4" },
                    new ModulesMenuItem { Id = 4, Title = "Page 5" },
                });
            }

            #region INotifyPropertyChanged Implementation
            /// <summary>
            /// Declared to satisfy INotifyPropertyChanged; nothing in this class raises it.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion
        }

    }

}
