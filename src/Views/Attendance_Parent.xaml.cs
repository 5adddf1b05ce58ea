/*
 * Shows a parent the current month's attendance for one of their children, both as a pie of status
 * counts and as colored calendar entries. The constructor starts two async void loads without
 * awaiting them. One fills the child combo box and selects the first child; the other picks a
 * child by itself and fills only the pie. CheckStudentAttendance, whose signature fits the combo
 * box's selection-changed event, rebuilds both the pie and the calendar for the chosen child.
 * Every load fetches JSON over HTTP from App.ApiUrl and shows the same connection alert on any
 * exception.
 */
using System;
using System.Collections.Generic;
using Syncfusion.SfCalendar.XForms;
using System.Collections.ObjectModel;
using Syncfusion.SfChart.XForms;
using System.Net.Http;
using Newtonsoft.Json;
using ZensaVik.Models;
using System.Linq;
using Syncfusion.XForms.ComboBox;
using Xamarin.Essentials;

namespace ZensaVik.Views
{
    public partial class Attendance_Parent : Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Each load replaces this with a new collection, so the pie's ItemsSource is reassigned
        /// directly after every rebuild.
        /// </summary>
        public ObservableCollection<ChartDataPoint> MonthlyAttendance { get; set; }
        /// <summary>
        /// Holds one calendar event per non-exception attendance record; only
        /// CheckStudentAttendance refills it, and it replaces the instance each time.
        /// </summary>
        public CalendarEventCollection SudentAttendanceCaledarStatusList { get; set; }
            = new CalendarEventCollection();

        public Attendance_Parent( int? User_Id,long? AY_ID)
        {
            MonthlyAttendance = new ObservableCollection<ChartDataPoint>();
            InitializeComponent();
            // The pie's ItemsSource starts empty until a run fills it.
            this.StudentAttendancePieView.ItemsSource = null;

            SudentAttendanceCaledar.DataSource = null;

            // Neither call is awaited, so both requests run at once, and whichever finishes last
            // sets the pie.
            GetStudentList(User_Id, AY_ID);
            GetChildrenAttendanceInfo(User_Id,AY_ID,null); 
        }

        public async void GetStudentList(int? User_Id, long? AY_ID)
        {
            try
            {
                HttpClient client = new HttpClient(); 
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_User_ChildInfo/GetUserChildren?User_Id=" +User_Id.ToString()+"&AY_ID="+AY_ID.ToString() );

                var childrenJson = response.Content.ReadAsStringAsync().Result;

                List <StudentInfo> studentInfos = new List<StudentInfo> ();

                // A JSON body of null deserializes to null, so ToList then throws; the catch below
                // turns that into the connection alert.
                studentInfos = (JsonConvert.DeserializeObject<List<StudentInfo>>(childrenJson)).ToList ();

                StudentComboList.DataSource = studentInfos.ToList();
            
                if (studentInfos.Count > 0)
                {
                    // With an empty list nothing is selected and the combo box stays blank.
                    StudentComboList.SelectedItem = studentInfos.First();
                }
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }


        }
        public async void CheckStudentAttendance(Object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {

            // Convert.ToInt64 turns a null SelectedValue into 0, so with no selection the
            // attendance request asks for Student_ID 0.
            long? Student_ID = Convert.ToInt64(StudentComboList.SelectedValue);
            try
            {
                var client2 = new HttpClient();
                var response2 = await client2.GetAsync(App.ApiUrl + "API/MobileApp_Api_User_ChildInfo/GetUserChildren?User_Id=" + Xamarin.Forms.Application.Current.Properties["User_Id"]?.ToString() + "&AY_ID=" + Xamarin.Forms.Application.Current.Properties["AY_ID"]?.ToString() );
                var childrenJson = response2.Content.ReadAsStringAsync().Result;


            
                var client = new HttpClient();
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_ChildAttendance/GetStudentAttendance_Current_Month?Student_ID=" + Student_ID.ToString());
                var attendanceJson = response.Content.ReadAsStringAsync().Result;
            
            
                IEnumerable<custom_StudentAttendance_Stats> stats = new List<custom_StudentAttendance_Stats>();

                // Where is deferred, so stats is filtered again from the deserialized list each
                // time it is enumerated: once for the counts and once for the calendar events.
                stats = (JsonConvert.DeserializeObject<List<custom_StudentAttendance_Stats>>(attendanceJson)).ToList().Where
                    (a=>a.Student_ID == Student_ID);
                List <Student_Attendance_Count> counts = new List<Student_Attendance_Count>();

                // A fresh collection here keeps earlier children's counts out of the pie.
                MonthlyAttendance = new ObservableCollection<ChartDataPoint>();
            
                this.StudentAttendancePieView.ItemsSource = null;

                foreach (var item in stats)
                {
                    // Tallies records per status. For PRESENT, PRESENT, ABSENT, the first PRESENT
                    // adds an entry with count 1, the second raises it to 2, and ABSENT adds its
                    // own entry of 1.
                    if (counts.Where(a=>a.Status == item.Status).Count () == 0)
                    {
                        counts.Add(new Student_Attendance_Count()
                        {
                            Status = item.Status,
                            Count = 1
                        });
                    }
                    else
                    {
                        counts.Where(a => a.Status == item.Status).First().Count = counts.Where(a=>a.Status == item.Status).First().Count + 1;
                    }
                }

                foreach (var item in counts)
                {
                    MonthlyAttendance.Add(new ChartDataPoint(item.Status, item.Count));
                }

                // The pie gets one slice per distinct status, labeled with the status and sized by
                // its count.
                this.StudentAttendancePieView.ItemsSource = MonthlyAttendance;
                SudentAttendanceCaledarStatusList = new CalendarEventCollection();
                SudentAttendanceCaledar.DataSource = null;
                // Records flagged as exceptions still count in the pie but get no calendar event;
                // a null flag counts as not an exception.
                foreach (var Item in stats.Where(a => a.Is_Exception == false || a.Is_Exception == null))
                {
                    CalendarInlineEvent newEvent = new CalendarInlineEvent();

                    // With a From_Time, the event spans From_Time to To_Time; without one, it
                    // starts at Attendance_Date and EndTime keeps its default.
                    if (Item.From_Time != null)
                    {
                        newEvent.StartTime = Convert.ToDateTime(Item.From_Time);
                    }
                    else
                    {
                        newEvent.StartTime = Convert.ToDateTime(Item.Attendance_Date);

                    }
                    if (Item.From_Time != null)
                    {
                        newEvent.EndTime = Convert.ToDateTime(Item.To_Time);
                    }
                    newEvent.Subject = Item.Status;
                    // The status comparison is exact and case-sensitive: PRESENT is green, ABSENT
                    // red, and any other status fuchsia.
                    if (Item.Status == "PRESENT")
                    {
                        newEvent.Color = Xamarin.Forms.Color.Green;
                    }
                    else if (Item.Status == "ABSENT")
                    {
                        newEvent.Color = Xamarin.Forms.Color.Red;
                    }
                    else
                    {
                        newEvent.Color = Xamarin.Forms.Color.Fuchsia;
                    }
                    SudentAttendanceCaledarStatusList.Add(newEvent);
                }

                // The calendar is cleared and then given the new collection, the same
                // null-then-assign reset used for the pie.
                SudentAttendanceCaledar.DataSource = null;
                SudentAttendanceCaledar.DataSource = SudentAttendanceCaledarStatusList;
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }


        }


        public async void GetChildrenAttendanceInfo(int? User_Id, long? AY_ID, long? Student_ID)
        {
            try
            {
                // When no Student_ID is passed, as from the constructor, the child is looked up
                // from the same children endpoint that GetStudentList calls.
                if (Student_ID == null)
                {
                    HttpClient client2 = new HttpClient();
                    var response2 = await client2.GetAsync(App.ApiUrl + "API/MobileApp_Api_User_ChildInfo/GetUserChildren?User_Id=" + User_Id.ToString() + "&AY_ID=" + AY_ID.ToString());
                    var childrenJson = response2.Content.ReadAsStringAsync().Result;

                    List<StudentInfo> studentInfos = new List<StudentInfo>();

                    studentInfos = (JsonConvert.DeserializeObject<List<StudentInfo>>(childrenJson)).ToList();

                    // The test passes if any child is not flagged as an exception, but the ID
                    // taken is the first child's. With no such child, Student_ID stays null, the
                    // request sends an empty Student_ID, and the filter below keeps only records
                    // whose Student_ID is null.
                    if (studentInfos.Where(a => a.Is_Exception != true).Count() > 0)
                    {
                        Student_ID = studentInfos.First().Student_ID;
                    }

                
                }

                Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            
                var client = new HttpClient();
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_ChildAttendance/GetStudentAttendance_Current_Month?Student_ID=" + Student_ID.ToString());
                var attendanceJson = response.Content.ReadAsStringAsync().Result;
            

                IEnumerable<custom_StudentAttendance_Stats> stats = new List<custom_StudentAttendance_Stats>();

                stats = (JsonConvert.DeserializeObject<List<custom_StudentAttendance_Stats>>(attendanceJson)).ToList().Where
                (a => a.Student_ID == Student_ID);

                List<Student_Attendance_Count> counts = new List<Student_Attendance_Count>();
           
                // This is the same status tally as in CheckStudentAttendance, but this method
                // builds no calendar events.
                foreach (var item in stats)
                {
                    if (counts.Where(a => a.Status == item.Status).Count() == 0)
                    {
                        counts.Add(new Student_Attendance_Count()
                        {
                            Status = item.Status,
                            Count = 1
                        });
                    }
                    else
                    {
                        counts.Where(a => a.Status == item.Status).First().Count = counts.Where(a => a.Status == item.Status).First().Count + 1;
                    }
                }

                // A fresh collection here too: when CheckStudentAttendance has answered first, appending
                // to its collection would count each status twice.
                MonthlyAttendance = new ObservableCollection<ChartDataPoint>();
                foreach (var item in counts)
                {
                    MonthlyAttendance.Add(new ChartDataPoint(item.Status, item.Count));
                }

                this.StudentAttendancePieView.ItemsSource = null;
                this.StudentAttendancePieView.ItemsSource = MonthlyAttendance;
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        /// <summary>
        /// Returning true consumes the back press. Instead of leaving this page, the Modules page
        /// for the stored Role_ID is pushed modally, with its navigation bar and back button
        /// hidden.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            var modules = new Modules(Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Role_ID"]));
            Xamarin.Forms.NavigationPage.SetHasBackButton(modules, false);
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(modules, false);
            Navigation.PushModalAsync(modules);
            return true;
        }
    }
}
