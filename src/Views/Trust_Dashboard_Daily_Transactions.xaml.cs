/*
 * Loads the trust's transaction history for one day and binds it to the lst list view. The
 * constructor requests today's entries, and the date-changed handler repeats the same request for
 * the day picked in Date, each time showing that day in Date_String as a long date.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Trust_Dashboard_Daily_Transactions : ContentPage
    {
        public Trust_Dashboard_Daily_Transactions()
        {
            InitializeComponent();
            // This call is not awaited, so construction finishes before the list fills.
            Get_Daily_Transaction();
        }
        public async void Get_Daily_Transaction()
        {
            string date = DateTime.Now.ToString();
            // Builds year-month-day without zero padding, so month 3 and day 5 end in "-3-5", and
            // this string is also the Date query value.
            string dt_s = Convert.ToDateTime(date).Year + "-" + Convert.ToDateTime(date).Month + "-" + Convert.ToDateTime(date).Day;
            Date_String.Text= Convert.ToDateTime(dt_s).ToLongDateString();
            try
            {
                HttpClient client = new HttpClient();
                var json = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_Trust/Get_Transation_History?Date=" + dt_s);
                var fromuri = json.Content.ReadAsStringAsync().Result;
                // A null or empty body deserializes to null, which makes ToList throw, and the
                // catch below handles that.
                var list = JsonConvert.DeserializeObject<List<Custom_Table_History>>(fromuri).ToList<Custom_Table_History>();
                lst.ItemsSource = list;
            }
            catch (Exception)
            {
                // Every failure, including malformed JSON, shows this same connection message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        public async void Get_Daily_Transaction_Date (object sender, DateChangedEventArgs e)
        {
            // Reads the picker's Date property rather than the event arguments.
            string dt_s = Date.Date.Year + "-" + Date.Date.Month + "-" + Date.Date.Day;
            Date_String.Text = Convert.ToDateTime(dt_s).ToLongDateString();
            try
            {
                HttpClient client = new HttpClient();
                var json = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_Trust/Get_Transation_History?Date=" + dt_s);
                var fromuri = json.Content.ReadAsStringAsync().Result;
                var list = JsonConvert.DeserializeObject<List<Custom_Table_History>>(fromuri).ToList<Custom_Table_History>();
                lst.ItemsSource = list;
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
    }
}
