/*
 * Shows one day's fee collection figures on labels, fetched as JSON from the app's web API, and
 * lets the user open modal report pages. The constructor loads today's figures through
 * GetDailyCollection, which also fetches per-institution rows, totals each one and sorts them.
 * Choosing a date in the picker reloads only the summary labels for that date. The back button is
 * taken over so that it opens the modules page instead of leaving this one.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using ZensaVik.Models;
using ZensaVik.ViewModels;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dashboard_Trust : ContentPage
    {
        public Dashboard_Trust(int? User_Id)
        {
            InitializeComponent();
            // Passing null makes GetDailyCollection use the current date, so the first view shows
            // today.
            GetDailyCollection(null);
        }

        /// <summary>
        /// This is async void, so the constructor cannot await it and any network or JSON exception
        /// is not seen by a caller; it is caught here. The page shows before the labels are filled.
        /// </summary>
        public async void GetDailyCollection(DateTime? Date)
        {
            if (Date ==null)
            {
                Date = DateTime.Now;
            }
            // Date is non-null from here on. Parts are not zero-padded, so month 3 day 5 gives
            // "Y-3-5"; the other handlers and the institution request build the same form.
            string SelectedDate = Convert.ToDateTime(Date).Year + "-" + Convert.ToDateTime(Date).Month + "-" + Convert.ToDateTime(Date).Day;
            try
            {
                var httpClient = new HttpClient();
                var json1 = await httpClient.GetAsync(App.ApiUrl + "API/MobileApp_Api_Trust/Get_Financial_Statistics_Date?Date=" + SelectedDate);
                var json = json1.Content.ReadAsStringAsync().Result;
                Financial_Statistics_Date Selected_Date = JsonConvert.DeserializeObject<Financial_Statistics_Date>(json);
                // Sets the currency prefix here, replacing whatever the response held, before any
                // label is built.
                Selected_Date.Currency_Symbol = "Rs. ";
                Header_01.Text = "Fees Collection - " + Convert.ToDateTime(Date).ToLongDateString();
                // Math.Round on a decimal defaults to banker's rounding, so 12.25 shows as "Rs.
                // 12.2" and 12.35 as "Rs. 12.4".
                Fees_Collection_Main_Date.Text = Selected_Date.Currency_Symbol + Math.Round(Convert.ToDecimal(Selected_Date.Fees_Collection_Main_Date),1).ToString();
                Fees_Collection_Misc_Date.Text = Selected_Date.Currency_Symbol + Math.Round(Convert.ToDecimal(Selected_Date.Fees_Collection_Misc_Date),1).ToString();
                Fees_Collection_OA_Date.Text = Selected_Date.Currency_Symbol + Math.Round(Convert.ToDecimal(Selected_Date.Fees_Collection_OA_Date),1).ToString();
                // The form count is rounded to a whole number and has no currency prefix;
                // registrations are shown unformatted.
                OA_Form_Sold_Date.Text = Math.Round(Convert.ToDecimal(Selected_Date.OA_Form_Sold_Date),0).ToString();
                OA_Registrations_Date.Text = Selected_Date.OA_Registrations_Date.ToString();

                Fees_Collection_Open_Date.Text = Selected_Date.Currency_Symbol + Math.Round(Convert.ToDecimal(Selected_Date.Fees_Collection_Open_Date),1).ToString();
                Fees_Collection_Hostel_Date.Text = Selected_Date.Currency_Symbol + Math.Round(Convert.ToDecimal(Selected_Date.Fees_Collection_Hostel_Date),1).ToString();
                Fees_Collection_Trasnport_Date.Text = Selected_Date.Currency_Symbol + Math.Round(Convert.ToDecimal(Selected_Date.Fees_Collection_Trasnport_Date),1).ToString();


                //Getting All Institutioon Wise Data.

                var httpClient_Inst = new HttpClient();
                // Uses the same date string as the summary request, so both sets of data describe
                // the same day.
                var json1_Inst = await httpClient_Inst.GetAsync(App.ApiUrl + "API/MobileApp_Api_Trust/Get_Financial_Statistics_Date_Inst?Date=" + SelectedDate);
                var json_Inst = json1_Inst.Content.ReadAsStringAsync().Result;
                // If the body holds no list, or the request fails, the exception goes to the catch
                // below and the user sees the connectivity alert.
                List<Financial_Statistics_Date_Inst> Selected_Date_Inst = JsonConvert.DeserializeObject<List<Financial_Statistics_Date_Inst>>(json_Inst).ToList();

                foreach (Financial_Statistics_Date_Inst One_Inst in Selected_Date_Inst)
                {
                    // Summation is reset to zero for each row, so a value already in the
                    // deserialized object does not carry into the total.
                    decimal Open_Sum = 0;
                    One_Inst.Summation = Open_Sum;
                    One_Inst.Currency_Symbol = "Rs. "; //Based On the Currency, This value can be changed
                    One_Inst.Summation = One_Inst.Summation + One_Inst.Fees_Collection_Main_Date_Inst;
                    One_Inst.Summation = One_Inst.Summation + One_Inst.Fees_Collection_Misc_Date_Inst;
                    One_Inst.Summation = One_Inst.Summation + One_Inst.Fees_Collection_OA_Date_Inst;
                    // Form and registration counts are added together with the amounts, so the
                    // total mixes money and counts.
                    One_Inst.Summation = One_Inst.Summation + One_Inst.OA_Form_Sold_Date_Inst;
                    One_Inst.Summation = One_Inst.Summation + One_Inst.OA_Registrations_Date_Inst;
                    One_Inst.Summation = One_Inst.Summation + One_Inst.Fees_Collection_Open_Date_Inst;
                    One_Inst.Summation = One_Inst.Summation + One_Inst.Fees_Collection_Hostel_Date_Inst;
                    One_Inst.Summation = One_Inst.Summation + One_Inst.Fees_Collection_Trasnport_Date_Inst;
                }
                // Drops rows whose total is zero or less and orders the rest from highest to
                // lowest: totals 0, 500 and 1200 become 1200 then 500.
                Selected_Date_Inst = Selected_Date_Inst.OrderByDescending(a => a.Summation).Where(a => a.Summation > 0).ToList();
            }
            catch (Exception)
            {
                // Every failure, including parse errors or a missing field, produces this same
                // message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        public void Get_InstituteWiseSummary(object sender, EventArgs args)
        {
            // Date here is the date picker on the page, and its value is sent to the report in the
            // same unpadded year-month-day form.
            NavigationPage Report = new NavigationPage(new Trust_Dashboard_Institute_Summary(Date.Date.Year + "-" + Date.Date.Month + "-" + Date.Date.Day))
            {
                IsVisible = true
            };
            Navigation.PushModalAsync(new NavigationPage(Report));
        }

        public void Get_AYWiseSummary(object sender, EventArgs args)
        {
            // Application.Current.Properties must already hold "AY_ID"; reading a missing key
            // throws, and nothing here catches it.
            NavigationPage Report = new NavigationPage(new Trust_Dashboard_AY_Summary(Convert.ToInt64(Application.Current.Properties["AY_ID"])))
            {
                IsVisible = true
            };
            Navigation.PushModalAsync(new NavigationPage(Report));
        }

        public void Get_FA_Statistics(object sender, EventArgs args)
        {
            // Opens the summary modally; the page takes no arguments, so it chooses its own data.
            NavigationPage Report = new NavigationPage(new Trust_Dashboard_FY_Summary())
            {
                IsVisible = true
            };
            Navigation.PushModalAsync(new NavigationPage(Report));
        }

        public void Get_Daily_Transactions(object sender, EventArgs args)
        {
            // Opens the transactions page modally with no date, so the picker's value is not
            // passed on.
            NavigationPage Report = new NavigationPage(new Trust_Dashboard_Daily_Transactions())
            {
                IsVisible = true
            };
            Navigation.PushModalAsync(new NavigationPage(Report));
        }

        public async void Date_DateSelected(object sender, DateChangedEventArgs e)
        {
            // Reads the picker's value rather than e.NewDate; both hold the chosen date when this
            // event fires.
            string SelectedDate = Date.Date.Year + "-" + Date.Date.Month + "-" + Date.Date.Day;
            try
            {
                var httpClient = new HttpClient();
                // Refreshes only the summary labels; unlike GetDailyCollection it makes no
                // institution-wise request.
                var json = (await httpClient.GetAsync(App.ApiUrl + "API/MobileApp_Api_Trust/Get_Financial_Statistics_Date?Date=" + SelectedDate)).Content.ReadAsStringAsync().Result;
                Financial_Statistics_Date Selected_Date = JsonConvert.DeserializeObject<Financial_Statistics_Date>(json);
                Selected_Date.Currency_Symbol = "Rs. ";
                Header_01.Text = "Fees Collection - " + Date.Date.ToLongDateString();
                Fees_Collection_Main_Date.Text =Selected_Date.Currency_Symbol+Math.Round( Convert.ToDecimal(Selected_Date.Fees_Collection_Main_Date),1).ToString();
                Fees_Collection_Misc_Date.Text =Selected_Date.Currency_Symbol+ Math.Round( Convert.ToDecimal(Selected_Date.Fees_Collection_Misc_Date),1).ToString();
                Fees_Collection_OA_Date.Text =Selected_Date.Currency_Symbol+ Math.Round( Convert.ToDecimal(Selected_Date.Fees_Collection_OA_Date),1).ToString();
                OA_Form_Sold_Date.Text = Math.Round(Convert.ToDecimal(Selected_Date.OA_Form_Sold_Date), 0).ToString();
                OA_Registrations_Date.Text = Selected_Date.OA_Registrations_Date.ToString();

                Fees_Collection_Open_Date.Text =Selected_Date.Currency_Symbol+ Math.Round( Convert.ToDecimal(Selected_Date.Fees_Collection_Open_Date),1).ToString();
                Fees_Collection_Hostel_Date.Text =Selected_Date.Currency_Symbol+ Math.Round( Convert.ToDecimal(Selected_Date.Fees_Collection_Hostel_Date),1).ToString();
                Fees_Collection_Trasnport_Date.Text =Selected_Date.Currency_Symbol+ Math.Round( Convert.ToDecimal(Selected_Date.Fees_Collection_Trasnport_Date),1).ToString();
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }



        }

        /// <summary>
        /// Returning true marks the back press as handled, so the platform does not pop this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Needs "Role_ID" in Application.Current.Properties; it is converted to long for the
            // modules page.
            var _modulepage = new Views.Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            // Hides the back button and navigation bar so the modules page cannot lead straight
            // back here.
            NavigationPage.SetHasBackButton(_modulepage, false);
            NavigationPage.SetHasNavigationBar(_modulepage, false);
            Navigation.PushModalAsync(_modulepage);
            return true;
        }
    }
}
