/*
 * Shows the fee payment history for one of a user's children in the current academic year. It gets
 * the data from the web API and binds it to a collection view and two total labels. The
 * constructor starts two async loads without awaiting them: one shows a history, picking the first
 * child when no student is given, and the other fills the student combo box. GetFeesSummary has a
 * combo box selection-changed signature and reloads the history for the chosen student, taking
 * user and year ids from Application.Current.Properties. Each history load downloads the whole
 * user's history and filters it locally by student.
 */
using ZensaVik.Models;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Fees_Parent : ContentPage
    {
        /// <summary>
        /// Both methods are async void and not awaited, so they run concurrently and either may
        /// finish first.
        /// </summary>
        public Fees_Parent(int? User_Id, long? AY_ID)
        {
            InitializeComponent();
            GetFeesPayment_History(User_Id, AY_ID, null);
            GetStudentList(User_Id, AY_ID);
        }

        /// <summary>
        /// When Student_ID is null, the first child from GetUserChildren is used, and that lookup
        /// reads the ids from application properties rather than from the parameters. With no
        /// children, Student_ID stays null and the filter below keeps only records whose Student_ID
        /// is null.
        /// </summary>
        public async void GetFeesPayment_History(int? User_Id, long? AY_ID, long? Student_ID)
        {
            try
            {
                if (Student_ID == null)
                {
                    var client = new HttpClient();
                    var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_User_ChildInfo/GetUserChildren?User_Id=" + Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["User_Id"]) + "&AY_ID=" + Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["AY_ID"]));
                    // Result blocks the calling thread until the body has been read as a string,
                    // instead of awaiting it.
                    var result = response.Content.ReadAsStringAsync().Result;

                    List<StudentInfo> Information = new List<StudentInfo>();

                    Information = JsonConvert.DeserializeObject<List<StudentInfo>>(result).ToList();
                    if (Information.Count() > 0)
                    {
                        Student_ID = Information.First().Student_ID;
                    }

                }

                NavigationPage.SetHasNavigationBar(this, false);
                var httpclient = new HttpClient();
                // The history request is per user and year, not per student, so records for every
                // child come back and are filtered below.
                var historyResponse = await httpclient.GetAsync(App.ApiUrl + "API/MobileApp_Api_Fees/GetPaymentHistory?User_Id=" + User_Id + "&AY_ID=" + AY_ID);
                var results = historyResponse.Content.ReadAsStringAsync().Result;

                List<Custom_Student_FeesPayment_History> CPD = new List<Custom_Student_FeesPayment_History>();

                decimal? Balance = 0;
                decimal? Total_Paid_Till_Date = 0;
                {
                    // Sorting newest first puts the latest record first, and its cumulative fields
                    // are shown; with payments dated January and March, the March record supplies
                    // the totals.
                    CPD = JsonConvert.DeserializeObject<List<Custom_Student_FeesPayment_History>>(results).ToList().Where(a => a.Student_ID == Student_ID).OrderByDescending(d => d.Date).ToList();

                    FeesDateCV.ItemsSource = CPD;

                    // With no matching records the labels keep their earlier text, so the totals
                    // of a previously shown student remain.
                    if (CPD.Count > 0)
                    {
                        Total_Paid_Till_Date = CPD.FirstOrDefault().Total_Paid_Till_Date;
                        // The format always shows two decimals, so 12345.5 becomes "₹12,345.50"
                        // where the culture groups digits with commas.
                        Fees_Paid_Till_Date.Text = Convert.ToString(string.Format("₹{0:#,0.#0}", Total_Paid_Till_Date));

                        Balance = CPD.FirstOrDefault().Balance;
                        TotalBalance.Text = Convert.ToString(string.Format("₹{0:#,0.#0}", Balance));

                    }
                }
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        public async void GetFeesSummary(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            // A null SelectedValue converts to 0, and 0 matches no normal student id.
            long? Student_ID = Convert.ToInt64(StudentComboList.SelectedValue);
            long? AY_ID = 0;
            int? User_Id = 0;
            // Both ids were just set to 0, so these checks always pass and the values always come
            // from application properties.
            if (AY_ID == 0)
            {
                AY_ID = Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["AY_ID"]);
            }
            if (User_Id == 0)
            {
                User_Id = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["User_Id"]);
            }


            NavigationPage.SetHasNavigationBar(this, false);
            try
            {
                var httpclient = new HttpClient();
                var historyResponse = await httpclient.GetAsync(App.ApiUrl + "API/MobileApp_Api_Fees/GetPaymentHistory?User_Id=" + User_Id + "&AY_ID=" + AY_ID);
                var results = historyResponse.Content.ReadAsStringAsync().Result;

                List<Custom_Student_FeesPayment_History> CPD = new List<Custom_Student_FeesPayment_History>();

                decimal? Balance = 0;
                decimal? Total_Paid_Till_Date = 0;
                {

                    CPD = JsonConvert.DeserializeObject<List<Custom_Student_FeesPayment_History>>(results).ToList().Where(a => a.Student_ID == Student_ID).OrderByDescending(d => d.Date).ToList();

                    FeesDateCV.ItemsSource = CPD;

                    if (CPD.Count > 0)
                    {
                        Total_Paid_Till_Date = CPD.FirstOrDefault().Total_Paid_Till_Date;
                        Fees_Paid_Till_Date.Text = Convert.ToString(string.Format("₹{0:#,0.#0}", Total_Paid_Till_Date));

                        Balance = CPD.FirstOrDefault().Balance;
                        TotalBalance.Text = Convert.ToString(string.Format("₹{0:#,0.#0}", Balance));

                    }
                }
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        /// <summary>
        /// Null ids fall back to the values stored in application properties.
        /// </summary>
        public async void GetStudentList(int? User_Id, long? AY_ID)
        {
            if (AY_ID == null)
            {
                AY_ID = Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["AY_ID"]);
            }
            if (User_Id == null)
            {
                User_Id = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["User_Id"]);
            }
            try
            {
                var client = new HttpClient();
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_User_ChildInfo/GetUserChildren?User_Id=" + User_Id + "&AY_ID=" + AY_ID);
                var result = response.Content.ReadAsStringAsync().Result;

                List<StudentInfo> Information = new List<StudentInfo>();

                Information = JsonConvert.DeserializeObject<List<StudentInfo>>(result).ToList();
                StudentComboList.DataSource = Information.ToList();
                // Selects the first child, or nothing when the list is empty.
                StudentComboList.SelectedItem = Information.FirstOrDefault();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        /// <summary>
        /// Returning true stops the default back navigation; instead a Modules page built from the
        /// stored Role_ID is pushed modally, and that push is not awaited.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            var page = new Modules(Convert.ToInt64(Xamarin.Forms.Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(page, false);
            NavigationPage.SetHasNavigationBar(page, false);
            Navigation.PushModalAsync(page);
            return true;
        }
    }
}
