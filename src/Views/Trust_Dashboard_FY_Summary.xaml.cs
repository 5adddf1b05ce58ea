/*
 * Shows one day's financial summary on a page. It loads today's figures when the page is built and
 * reloads them whenever the date picker changes. Both paths build a year-month-day query string,
 * fetch JSON from the statistics endpoint and deserialize it into Financial_Statistics_Date. They
 * then fill the date, currency, income, expense and profit labels. Profit is worked out on the
 * device and coloured by its sign.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Trust_Dashboard_FY_Summary : ContentPage
    {
        public Trust_Dashboard_FY_Summary()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes to the named labels created
            // there. It is not awaited, so the constructor returns before the data arrives.
            Get_FA_Statistics_Today();
        }
        public async void Get_FA_Statistics_Today()
        {
            string ToDay = System.DateTime.Now.ToString();
            // Parts are joined without zero padding, so month 3 and day 5 give "-3-5" after the
            // year.
            string SelectedDate = System.Convert.ToDateTime(ToDay).Year.ToString() + "-" + System.Convert.ToDateTime(ToDay).Month.ToString() + "-" + System.Convert.ToDateTime(ToDay).Day.ToString();

            try
            {
                System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
                string FeeData = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_Trust/Get_FA_Statistics?Date=" + SelectedDate)).Content.ReadAsStringAsync().Result;
                var Val = JsonConvert.DeserializeObject<Financial_Statistics_Date>(FeeData);
                // The query string is parsed back to a DateTime only to show it in long format.
                Date_String.Text = System.Convert.ToDateTime(SelectedDate).ToLongDateString();
                CurrencySymbol.Text = "Amount in " + Val.Currency_Symbol;
                Income_FA.Text = System.Math.Round(System.Convert.ToDecimal(Val.Total_Income),2).ToString();
                Expense_FA.Text = System.Math.Round(System.Convert.ToDecimal(Val.Expense_FA), 2).ToString();
                // Profit is recomputed from income and expense, replacing whatever the response
                // held. For example, 150.456 minus 200.1 gives -49.644, which rounds to -49.64 and
                // is shown in red.
                Val.Profit = Val.Total_Income - Val.Expense_FA;
                Val.Profit = System.Math.Round(System.Convert.ToDecimal(Val.Profit), 2);
                Profit.Text = Val.Profit.ToString();
                // Exactly zero counts as non-negative and is shown in green.
                if (Val.Profit < 0)
                {
                    Profit.TextColor = Color.Red;
                }
                else
                {
                    Profit.TextColor = Color.Green;
                }
            }
            catch (System.Exception)
            {
                // Any failure, including a body that cannot be deserialized, shows this same
                // connection message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        /// <summary>
        /// Handles the picker's date change by reading the picker's Date rather than the event
        /// arguments. Otherwise it follows the same steps as the load for today.
        /// </summary>
        public async void Get_FA_Statistics_Date(object sender, DateChangedEventArgs e)
        {
            string SelectedDate = Date.Date.Year.ToString() + "-" + Date.Date.Month.ToString() + "-" + Date.Date.Day.ToString();

            try
            {
                System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
                string FeeData = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_Trust/Get_FA_Statistics?Date=" + SelectedDate)).Content.ReadAsStringAsync().Result;
                var Val = JsonConvert.DeserializeObject<Financial_Statistics_Date>(FeeData);
                Date_String.Text = System.Convert.ToDateTime(SelectedDate).ToLongDateString();
                CurrencySymbol.Text = "Amount in " + Val.Currency_Symbol;
                Income_FA.Text = System.Math.Round(System.Convert.ToDecimal( Val.Total_Income), 2).ToString();
                Expense_FA.Text = System.Math.Round(System.Convert.ToDecimal(Val.Expense_FA), 2).ToString();
            
            
                Val.Profit = Val.Total_Income - Val.Expense_FA;
                Val.Profit = System.Math.Round(System.Convert.ToDecimal(Val.Profit), 2);
                if (Val.Profit < 0)
                {
                    Profit.TextColor = Color.Red;
                }
                else
                {
                    Profit.TextColor = Color.Green;
                }
                Profit.Text = Val.Profit.ToString();
            }
            catch (System.Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
    }
}
