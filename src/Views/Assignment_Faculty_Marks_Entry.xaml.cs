/*
 * Shows a student's submitted assignment file in an embedded web viewer and lets a faculty member
 * enter marks and comments for it. The constructor stores the record IDs, titles the page with the
 * student's name and points the viewer at the file when a path is given. Pressing save posts the
 * stored IDs with the entered text to the API, then shows an alert and closes the page only when
 * the API returns true.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Assignment_Faculty_Marks_Entry : ContentPage
	{
        public static readonly BindableProperty UriProperty =
       BindableProperty.Create(
           propertyName: nameof(Uri),
           returnType: typeof(string),
           declaringType: typeof(WebView),
           defaultValue: default(string));

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }

        /// <summary>
        /// Set once by the constructor and passed unchanged to UpdateAssignmentMarks on every save.
        /// </summary>
        Nullable<long> Assignment_ID = 0, Assignment_Marks_ID = 0;
        Nullable<int> Employee_ID = 0;

        public Assignment_Faculty_Marks_Entry (Nullable<long> Assignment_Marks_ID, Nullable<long> Assignment_ID, Nullable<int> Employee_ID,string Student_Name, string URL)
		{
            //DESIGN RELATED BEGINS
            InitializeComponent ();
            //DESIGN RELATED ENDS

            //CONTROL INITIALIZATION BEGINS
            this.Assignment_ID = Assignment_ID;
            this.Assignment_Marks_ID = Assignment_Marks_ID;
            this.Employee_ID = Employee_ID;
            //CONTROL INITIALIZATION ENDS

            //PAGE RELATED BEGINS
            this.Title = Student_Name;
            //PAGE RELATED ENDS

            //PAGE RELATED BEGINS
            if (URL != null)
            {
                // A relative path such as "a.pdf" becomes the file's full address under
                // Documents/SubmittedAssignments on the API host.
                URL = App.ApiUrl + "Documents/SubmittedAssignments/" + URL;
                // The whole address is encoded so its colons, slashes and spaces survive as the
                // single url query value of the viewer link.
                URL = System.Web.HttpUtility.UrlEncode(URL, System.Text.Encoding.UTF8);
                WebView.Source = string.Format("http://drive.google.com/viewerng/viewer?embedded=true&url=" + URL);
            }
            //PAGE RELATED ENDS
        }

        public async void UpdateAssignmentMarks(Nullable<long> Assignment_Marks_ID, Nullable<long> Assignment_ID, Nullable<int> Employee_ID)
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                // Marks and comments are escaped, and null text is sent as empty; the IDs are
                // inserted as they are.
                String url = App.ApiUrl + "API/MobileApp_Api_Assignment/UpdateAssignmentMarks?" +
                    "Assignment_Marks_ID=" + Assignment_Marks_ID + "&" + "Assignment_ID=" + Assignment_ID +
                    "&" + "Marks_Obtained=" + System.Uri.EscapeDataString(Marks_Entry.Text ?? "") + "&" + "Faculty_Comments=" + System.Uri.EscapeDataString(Comments_Text_Editor.Text ?? "") +
                    "&" + "Employee_ID=" + Employee_ID + " ";
                // The POST has no body, because every value travels in the query string.
                var response = await httpClient.PostAsync(url, null);
                var textResult = await response.Content.ReadAsStringAsync();
                // A body that is not a JSON boolean makes this throw, which ends in the catch's
                // failure alert.
                var Responses = JsonConvert.DeserializeObject<Boolean>(textResult);
                if(Responses == true)
                {
                   await DisplayAlert("Success!", "Record Saved!","OK");
                   // The page closes only after a confirmed save, so a failed save keeps the
                   // entered marks for another try.
                   await Navigation.PopAsync();
                }
                else
                {
                   await DisplayAlert("Failure!" ,"Failed to save the record!", "OK");
                }
            }
            catch (Exception)
            {
                await DisplayAlert("Failure!" ,"Failed to save the record!", "OK");
            }
        }

        private void Marks_Entry_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void Save_Button_Clicked(object sender, EventArgs e)
        {
                // The save runs without being awaited; errors are handled inside
                // UpdateAssignmentMarks.
                UpdateAssignmentMarks(Assignment_Marks_ID, Assignment_ID, Employee_ID);
        }
    }
}
