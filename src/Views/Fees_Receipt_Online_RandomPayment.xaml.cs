using System;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Fees_Receipt_Online_RandomPayment : ContentPage
    {
        /// <summary>
        /// Fee record identifier that is sent to the server when a payment address is requested.
        /// </summary>
        private int Fees_Student_Fee_ID;
        private int UserID;
        public Fees_Receipt_Online_RandomPayment(int Fees_Student_Fee_ID, int UserID)
        {
            InitializeComponent();
            this.Fees_Student_Fee_ID = Fees_Student_Fee_ID;
            this.UserID = UserID;
        }

        /// <summary>
        /// Asks the API for a payment path for the given fee, amount and user, joins that path to
        /// App.ApiUrl and opens the result in a WebViewPage. Any exception is caught with no
        /// action, so on failure no page opens.
        /// </summary>
        public async void GetMainPaymentURL(long? Fees_Student_Fee_ID, decimal? orderAmount,int? UserID)
        {
            try
            {
                string url = "";
                HttpClient Http = new HttpClient();
                
                url = App.ApiUrl + "API/MobileApp_Api_Fees/GetMainPaymentRandomURL?Fees_Student_Fee_ID=" + Fees_Student_Fee_ID.ToString() + "&orderAmount=" + orderAmount.ToString() + "&UserID=" + UserID.ToString();
                var res = await Http.GetAsync(url);
                // The response body is a JSON string holding the path.
                url = JsonConvert.DeserializeObject<string>(res.Content.ReadAsStringAsync().Result);
                // Trimming the trailing slash keeps a single separator when the returned path
                // starts with one.
                url = App.ApiUrl.TrimEnd('/') + url;
                await Navigation.PushAsync(new WebViewPage(url));
            }
            catch (Exception e)
            {
                
            }

        }

        private void PayButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Empty text gives 0. Non-numeric text makes Convert.ToDecimal throw, and the
                // catch below ends the handler.
                var amt = (Amount_Entry.Text != "")?Convert.ToDecimal(Amount_Entry.Text):0;
                if (amt > 0)
                {
                    // This call is not awaited, so the handler returns before navigation happens.
                    GetMainPaymentURL(Fees_Student_Fee_ID, amt,UserID);
                }
            }
            catch (Exception ex)
            {

            }
           
        }

        private void Amount_Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            decimal amt;
            // For example, "12.5" enables the button, while "" or "abc" becomes 0 and disables it.
            if (!decimal.TryParse(e.NewTextValue, out amt)) amt = 0;
            PayButton.IsEnabled = amt > 0;
        }
    }
}
