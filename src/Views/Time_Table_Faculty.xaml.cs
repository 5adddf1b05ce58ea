/*
 * Shows a faculty member's lectures for one day in a list, fetched as JSON from a web API. On
 * construction it loads today's entries with the ids passed in. When the date picker changes, it
 * reads the user and academic-year ids from Application.Current.Properties and reloads for the
 * picked date. Both paths build the same query, deserialize the body into lecture summaries, set
 * the list's ItemsSource and update the heading date. The back button is taken over to open the
 * modules page modally.
 */
namespace ZensaVik.Views {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class Time_Table_Faculty : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// The load is started without being awaited, so the page appears before lectures arrive;
        /// InitializeComponent must run first because the load writes to DateString and
        /// TimeTableInfo_Faculty.
        /// </summary>
        public Time_Table_Faculty(System.Nullable<int> User_Id, System.Nullable<long> AY_ID) {
            this.InitializeComponent();
            this.GetTimeTableInfo(User_Id, AY_ID);
        }
        
        /// <summary>
        /// Because this is async void, an exception from the request or from parsing is not
        /// returned to a caller, so it is caught here and shown in an alert.
        /// </summary>
        public async void GetTimeTableInfo(System.Nullable<int> User_Id, System.Nullable<long> AY_ID) {
            // The query date joins year, month and day with no zero padding, so month 3 and day 7
            // end in "-3-7"; the server receives that form.
            string Today_Date = System.DateTime.Now.Year.ToString()+"-"+System.DateTime.Now.Month.ToString()+"-"+ System.DateTime.Now.Day.ToString();
            
            this.DateString.Text = System.DateTime.Now.ToLongDateString();
            
            try
            {
                var client = new System.Net.Http.HttpClient();
                // A null id concatenates as an empty string, giving for example "User_ID=&AY_ID=".
                var uri = ((App.ApiUrl + "API/MobileApp_Api_TimeTable/GetFacultyTimeTable?User_ID="+ User_Id)+"&AY_ID="+ AY_ID) + "&Date="+ Today_Date;

                // The body is read whatever the status code, so a non-JSON error response makes
                // deserialization throw and leads to the alert below.
                var Result_Content = (await client.GetAsync(uri)).Content.ReadAsStringAsync().Result;
                System.Collections.Generic.List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary> Lectures = new System.Collections.Generic.List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>();
                System.Collections.Generic.List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary> Parsed_Lectures = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>>(Result_Content);
                Lectures = System.Linq.Enumerable.ToList<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>(Parsed_Lectures);
                // Assigning a new list replaces what the list view showed, so rows from a
                // previously loaded day are dropped.
                this.TimeTableInfo_Faculty.ItemsSource = System.Linq.Enumerable.ToList<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>(Lectures);
            }
            catch (System.Exception)
            {
                await this.DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
            
        }
        
        /// <summary>
        /// Returning true tells Xamarin.Forms the back press was handled, so this page is not
        /// popped; the modules page is opened modally on top instead.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            // Role_ID must already be stored in Properties; a missing key throws here.
            ZensaVik.Views.Modules modules = new ZensaVik.Views.Modules(System.Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Role_ID"]));
            Xamarin.Forms.NavigationPage.SetHasBackButton(modules, false);
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(modules, false);
            // The push is not awaited, so the method returns before the modal page is shown.
            Navigation.PushModalAsync(modules);
            return true;
        }
        
        /// <summary>
        /// The ids come from stored properties rather than constructor arguments, so User_Id and
        /// AY_ID must be saved before the user changes the date; a missing key throws before the
        /// try block.
        /// </summary>
        public async void Date_DateSelected(object sender, Xamarin.Forms.DateChangedEventArgs e) {
            System.Nullable<long> User_Id= System.Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["User_Id"]);
            System.Nullable<long> AY_ID =System.Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["AY_ID"]);
            System.Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Role_ID"]);
            System.Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Inst_ID"]);
            
            // This uses the same unpadded format as the constructor path, built from the picker's
            // selected date instead of today.
            string Today_Date = (this.Date.Date.Year.ToString() + "-" + this.Date.Date.Month.ToString() + "-" + this.Date.Date.Day.ToString());
            
            this.DateString.Text = this.Date.Date.ToLongDateString();
            
            try
            {
                var client = new System.Net.Http.HttpClient();
                var uri = ((App.ApiUrl + "API/MobileApp_Api_TimeTable/GetFacultyTimeTable?User_ID=" + User_Id) + "&AY_ID=" + AY_ID) + "&Date=" + Today_Date;
                var Result_Content = (await client.GetAsync(uri)).Content.ReadAsStringAsync().Result;
                System.Collections.Generic.List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary> Lectures = new System.Collections.Generic.List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>();
                System.Collections.Generic.List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary> Parsed_Lectures = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>>(Result_Content);
                Lectures = System.Linq.Enumerable.ToList<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>(Parsed_Lectures);
                this.TimeTableInfo_Faculty.ItemsSource = System.Linq.Enumerable.ToList<ZensaVik.Models.Custom_Lecture_Wise_Attendance_Summary>(Lectures);
            }
            catch (System.Exception)
            {
                await this.DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
    }
}
