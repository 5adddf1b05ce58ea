/*
 * Builds the login page: after InitializeComponent it starts two web requests, one filling
 * AY_Picker with academic years and one filling the logo and header texts, and on the button press
 * it sends the credentials to the API. GetCurrentAY preselects a year in AY_Picker, and
 * Button_Clicked reads that selection back. After a successful login, Button_Clicked writes the
 * user's details and the chosen year into Application.Current.Properties and opens the Modules
 * page for the returned role. Failures appear either in the ErrorMessage label or in alert
 * dialogs.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogIn : ContentPage
	{
		public LogIn ()
		{
            try
            {
                // InitializeComponent must run first, because both loader methods write to
                // controls declared in the XAML.
                InitializeComponent ();
                // GetCurrentAY and QualLoginPage are async void, so the constructor returns before
                // their requests finish and this catch never sees their errors; each of them
                // handles its own failures.
                GetCurrentAY();
                QualLoginPage();
            }
            catch (Exception ex)
            {
                DisplayAlert("ERROR!", "Dear User, please check your internet connection.!" + ex.Message, "OK");
            }
        }

        #region Index Events
        #region Button_Clicked
        public async void Button_Clicked(object sender, EventArgs e)
        {
            // GetCurrentAY preselects the first year, so this is null mainly when the year list
            // came back empty or has not loaded yet.
            if (AY_Picker.SelectedValue == null)
            {
                ErrorMessage.Text = "Dear User, Please select an Academic Year!";
            }
            else
            {
                try
                {
                    // Create HttpClient
                    HttpClient httpClient = new HttpClient();
                    // Encoding keeps characters such as & and = from splitting the form body; for
                    // example, the password a&b=c is sent as a%26b%3dc.
                    string PwdText = HttpUtility.UrlEncode(Password.Text, System.Text.Encoding.UTF8);
                    string UserNameText = HttpUtility.UrlEncode(User_Name.Text, System.Text.Encoding.UTF8);
                    // Make Request: the user name and password go in the body, not in the URL
                    string requestUrl = $"{App.ApiUrl}API/MobileApp_Api_Login/GetUserDetails";
                    var response = await httpClient.PostAsync(requestUrl, new StringContent($"User_Name={UserNameText}&Password={PwdText}", Encoding.UTF8, "application/x-www-form-urlencoded"));
                    // An empty body skips the whole block below, so the page stays as it is and
                    // shows no message.
                    string responseString = response.Content.ReadAsStringAsync().Result;
                    User_Master Loginitems = new User_Master();

                    if (responseString != "")
                    {
                        // The cast holds because GetCurrentAY binds a list of CurrentAYList and
                        // sets SelectedItem to one of its entries.
                        var selectedAY = (CurrentAYList)AY_Picker.SelectedItem;
                        Loginitems = JsonConvert.DeserializeObject<User_Master>(responseString);
                        // The server reports a rejected login through Is_Exception, not through
                        // the HTTP status, so a true value is shown as bad credentials.
                        if (Loginitems.Is_Exception == false)
                        {
                            try
                            {
                                // These keys are overwritten on every successful login; all the
                                // values come from the server response except AY_ID and
                                // AY_Caption, which come from the picker selection.
                                Application.Current.Properties["Role_ID"] = Loginitems.Role_ID;
                                Application.Current.Properties["User_Name"] = Loginitems.User_Name;
                                Application.Current.Properties["Role_Name"] = Loginitems.Role_Name;
                                Application.Current.Properties["Name"] = Loginitems.Name;
                                Application.Current.Properties["User_Id"] = Loginitems.User_Id;
                                Application.Current.Properties["AY_ID"] = AY_Picker.SelectedValue;
                                Application.Current.Properties["AY_Caption"] = selectedAY.Academic_Year_Caption;
                                Application.Current.Properties["Inst_ID"] = Loginitems.Inst_ID;
                                Application.Current.Properties["Employee_ID"] = Loginitems.Employee_ID;
                                Application.Current.Properties["Student_ID"] = Loginitems.Student_ID;

                                // The returned role ID is passed to Modules, and the page is shown
                                // modally on top of the login page.
                                var MP = new Modules(Loginitems.Role_ID);
                                await Navigation.PushModalAsync(MP);
                            }
                            catch (Exception exc)
                            {
                                await DisplayAlert("Error", exc.Message, "OK");
                            }
                        }
                        else
                        {
                            ErrorMessage.Text = "Dear User, the User Name or Password provided is invalid!";
                        }
                    
                    }
                }
                catch (Exception)
                {
                    // Any failure in the request or in JSON parsing ends here, so a malformed
                    // response is also reported as a connection problem.
                    ErrorMessage.Text = "Dear User, please check your internet connection!";
                }

            }


        }
        #endregion

        #region QualLoginPage
        public async void QualLoginPage() {
            try
            {
                // Create HttpClient
                HttpClient httpClient = new HttpClient();
                string requestUrl = $"{App.ApiUrl}API/MobileApp_Api_Home/QualLoginPage";
                var response = await httpClient.GetAsync(requestUrl);
                string responseString = response.Content.ReadAsStringAsync().Result;
                // The login screen settings arrive as a JSON list; only its first entry is used
                // below.
                var responseList = JsonConvert.DeserializeObject<List<VelveVik_LoginPage>>(responseString);

                List<VelveVik_LoginPage> DataList = new List<VelveVik_LoginPage>();

                // If the body deserializes to null, this loop throws and control goes to the
                // catch, which shows the no-internet text.
                foreach (VelveVik_LoginPage item in responseList)
                {
                    DataList.Add(new VelveVik_LoginPage
                    {
                        Is_Exception = item.Is_Exception,
                        App_Login_Screen_Settings_ID = item.App_Login_Screen_Settings_ID,
                        Exception_Message = item.Exception_Message,
                        Header_Text_One = item.Header_Text_One,
                        Header_Text_Two = item.Header_Text_Two,
                        Login_Logo = item.Login_Logo,
                        Login_Logo_Path = item.Login_Logo_Path,
                        Login_Text = item.Login_Text
                    });
                }

                // First throws on an empty list, which also lands in the catch below.
                Login_Logo_Path.Source = DataList.First().Login_Logo_Path;
                LogOn.Text = DataList.First().Login_Text;
                Header_Text_One.Text = DataList.First().Header_Text_One;
                Header_Text_Two.Text = DataList.First().Header_Text_Two;
            }
            catch (Exception exc)
            {
                // The labels are reused to show the error, so the page shows why the logo and
                // texts are missing even after the alert is closed.
                LogOn.Text = "Connect to Internet First!";
                Header_Text_One.Text = "Dear User, please check your internet connection!" + exc.Message;
                await this.DisplayAlert("Alert!", "NO INTERNET!" + exc.Message, "OK");
            }
        }
        #endregion QualLoginPage

        #region GetCurrentAY
        public async void GetCurrentAY()
        {
            try
            {
                // Create HttpClient
                List<CurrentAYList> DataList = new List<CurrentAYList>();
                HttpClient httpClientAY = new HttpClient();
                string requestUrl = $"{App.ApiUrl}API/MobileApp_Api_CMR/Get_AY_List";
                var Resp = await httpClientAY.GetAsync(requestUrl);
                var responseString = Resp.Content.ReadAsStringAsync().Result;
                List<CurrentAYList> responseList = JsonConvert.DeserializeObject<List<CurrentAYList>>(responseString);
                // The list is bound as the picker's DataSource, and its AY_ID values become
                // SelectedValue.
                DataList = responseList.ToList();
                this.AY_Picker.DataSource = DataList.ToList();
                // Preselecting the first year lets the user log in without opening the picker, and
                // it provides the CurrentAYList that Button_Clicked later casts from SelectedItem.
                if (DataList.Count() > 0)
                {
                    this.AY_Picker.SelectedValue = DataList.First().AY_ID;
                    this.AY_Picker.SelectedItem = DataList.First();
                }
            }
            catch (Exception ex)
            {
                // An empty list is not treated as an error here; it only leaves the picker without
                // a selection, so Button_Clicked asks the user to choose a year.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection.!" + ex.Message, "OK");
            }
        }
        #endregion GetCurrentAY


        #endregion Index Events

    }
}
