/*
 * Shows one date's fee collection per institute, fetched from the trust statistics API. The
 * constructor loads the date it is given, and the date picker's handler reloads whenever the user
 * picks another date. Both paths run the same steps: build a year-month-day query string, set the
 * header, GET and deserialize the list, total each row, round the fields for display, drop rows
 * whose total is not positive, sort by total descending and bind the result to the list. The two
 * copies are duplicated, so any change to the pipeline must be made in both.
 */
using ZensaVik.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Net.Http;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Trust_Dashboard_Institute_Summary : ContentPage
    {
        public Trust_Dashboard_Institute_Summary(string SelectedDate)
        {
            InitializeComponent();
            // The async void call is not awaited, so the page appears first and the list fills in
            // once the request completes.
            GetDailyCollection_Inst(SelectedDate);
        }
        public async void GetDailyCollection_Inst(string Date)
        {
            // With no date given, today's long date string is used, and the lines below parse it
            // back with Convert.ToDateTime.
            if (Date == null)
            {
                Date = DateTime.Now.ToLongDateString();
            }

            // Month and day are not zero-padded: day 5 of month 3 gives "year-3-5". The parse
            // happens before the try block, so the date string must be one Convert.ToDateTime
            // accepts.
            string headerDate = Convert.ToDateTime(Date).Year.ToString() + "-" + Convert.ToDateTime(Date).Month.ToString() + "-" + Convert.ToDateTime(Date).Day.ToString();
            Header_Main.Text = "Fees Collection - " + Convert.ToDateTime(Date).ToLongDateString();
            try
            {
                HttpClient Instituteclient = new HttpClient();
                var Instituteuri = App.ApiUrl + "API/MobileApp_Api_Trust/Get_Financial_Statistics_Date_Inst?Date=" + headerDate;
                // The status code is not checked, so an error body goes straight to the
                // deserializer. A failed parse, or a null list reaching ToList, throws into the
                // catch below.
                List<Financial_Statistics_Date_Inst> Tasks = JsonConvert.DeserializeObject<List<Financial_Statistics_Date_Inst>>((await Instituteclient.GetAsync(Instituteuri)).Content.ReadAsStringAsync().Result).ToList();

                foreach (var Task in Tasks)
                {
                    // The total is built from the raw values before the rounding below, so
                    // reordering these steps would change the totals. It also adds the form-sold
                    // and registration counts, not only the collection amounts.
                    Task.Summation = 0;
                    Task.Currency_Symbol = "Rs. ";
                    Task.Summation += Task.Fees_Collection_Main_Date_Inst;
                    Task.Summation += Task.Fees_Collection_Misc_Date_Inst;
                    Task.Summation += Task.Fees_Collection_OA_Date_Inst;
                    Task.Summation += Task.OA_Form_Sold_Date_Inst;
                    Task.Summation += Task.OA_Registrations_Date_Inst;
                    Task.Summation += Task.Fees_Collection_Open_Date_Inst;
                    Task.Summation += Task.Fees_Collection_Hostel_Date_Inst;
                    Task.Summation += Task.Fees_Collection_Trasnport_Date_Inst;
                    Task.Fees_Collection_Main_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_Main_Date_Inst), 1);
                    Task.Fees_Collection_Misc_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_Misc_Date_Inst), 1);
                    Task.Fees_Collection_Open_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_Open_Date_Inst), 1);
                    Task.Fees_Collection_Hostel_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_Hostel_Date_Inst), 1);
                    Task.Fees_Collection_Trasnport_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_Trasnport_Date_Inst), 1);
                    Task.Fees_Collection_OA_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_OA_Date_Inst), 1);

                    // The sold-forms count is rounded to a whole number, while the amounts keep
                    // one decimal place.
                    Task.OA_Form_Sold_Date_Inst = Math.Round(Convert.ToDecimal(Task.OA_Form_Sold_Date_Inst), 0);
                    Task.OA_Registrations_Date_Inst = Task.OA_Registrations_Date_Inst;
                }
                // Rows whose total is zero or negative are removed after sorting. For example,
                // totals 500, 0 and 1200 become 1200 then 500.
                Tasks = Tasks.OrderByDescending(a => a.Summation).Where(a => a.Summation > 0).ToList();

                // Assigning a new list replaces whatever the previous load showed.
                InstituteWiseFinanceSummary.ItemsSource = Tasks;
            }
            catch (Exception)
            {
                // Every exception in the try block, including a parse or deserialization failure,
                // shows this connectivity message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        /// <summary>
        /// The date is read from the picker named Date, not from e, then the constructor path's
        /// steps are repeated.
        /// </summary>
        public async void Date_DateSelected(object sender, DateChangedEventArgs e)
        {
            string headerDate = Date.Date.Year.ToString() + "-" + Date.Date.Month.ToString() + "-" + Date.Date.Day.ToString();
            Header_Main.Text = "Fees Collection - " + Date.Date.ToLongDateString();
            try
            {
                HttpClient Instituteclient = new HttpClient();
                var Instituteuri = App.ApiUrl + "API/MobileApp_Api_Trust/Get_Financial_Statistics_Date_Inst?Date=" + headerDate;
                List<Financial_Statistics_Date_Inst> Tasks = JsonConvert.DeserializeObject<List<Financial_Statistics_Date_Inst>>((await Instituteclient.GetAsync(Instituteuri)).Content.ReadAsStringAsync().Result).ToList();


                foreach (var Task in Tasks)
                {
                    Task.Summation = 0;
                    Task.Currency_Symbol  = "Rs. ";
                    Task.Summation += Task.Fees_Collection_Main_Date_Inst;
                    Task.Summation += Task.Fees_Collection_Misc_Date_Inst;
                    Task.Summation += Task.Fees_Collection_OA_Date_Inst;
                    Task.Summation += Task.OA_Form_Sold_Date_Inst;
                    Task.Summation += Task.OA_Registrations_Date_Inst;
                    Task.Summation += Task.Fees_Collection_Open_Date_Inst;
                    Task.Summation += Task.Fees_Collection_Hostel_Date_Inst;
                    Task.Summation += Task.Fees_Collection_Trasnport_Date_Inst;

                    // The same rounding as the constructor path, applied in a different field
                    // order, which has no effect on the result because each field is independent.
                    Task.Fees_Collection_Main_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_Main_Date_Inst), 1);
                    Task.Fees_Collection_Misc_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_Misc_Date_Inst), 1);
                    Task.Fees_Collection_OA_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_OA_Date_Inst), 1);
                    Task.OA_Form_Sold_Date_Inst = Math.Round(Convert.ToDecimal(Task.OA_Form_Sold_Date_Inst), 0);
                    Task.OA_Registrations_Date_Inst = Task.OA_Registrations_Date_Inst;
                    Task.Fees_Collection_Open_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_Open_Date_Inst), 1);
                    Task.Fees_Collection_Hostel_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_Hostel_Date_Inst), 1);
                    Task.Fees_Collection_Trasnport_Date_Inst = Math.Round(Convert.ToDecimal(Task.Fees_Collection_Trasnport_Date_Inst), 1);
                }
                Tasks = Tasks.OrderByDescending(a => a.Summation).Where(a => a.Summation > 0).ToList();

                InstituteWiseFinanceSummary.ItemsSource = Tasks;
            }
            catch (Exception)
            {
                // Failures here show the same connectivity alert, and the list keeps its previous
                // rows.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
    }
}
