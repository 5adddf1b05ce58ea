/*
 * Shows one student's fee summary. The constructor starts an asynchronous request to the app's API
 * for the user's and academic year's payment history and deserializes the JSON list it returns.
 * The name, currency and total-fees labels are then filled from the first record, and any
 * exception ends the load silently.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using ZensaVik.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeesStudent_PayHeadWise : ContentPage
    {
        public FeesStudent_PayHeadWise(int? User_Id, long? AY_ID)
        {
            InitializeComponent();
            // This is not awaited, so the constructor returns at once and the labels fill in
            // later.
            GetFeesPayment_History(User_Id, AY_ID);

            
        }
        public async void GetFeesPayment_History(int? User_Id, long? AY_ID)
        {
            try
            {
                List<Custom_Student_FeesPayment_History> History_List = new List<Custom_Student_FeesPayment_History>();
                {

                    HttpClient http = new HttpClient();
                    // A null id appends an empty value, e.g. "User_Id=&AY_ID=5".
                    string url = App.ApiUrl + "API/MobileApp_Api_Fees/GetPaymentHistory_Student?User_Id="+ User_Id + "&AY_ID="+ AY_ID;
                    var response = await http.GetAsync(url);
                    History_List = JsonConvert.DeserializeObject<List<Custom_Student_FeesPayment_History>>(response.Content.ReadAsStringAsync().Result).ToList();
                    // An empty list leaves the labels as they were.
                    if(History_List.Count() > 0)
                    {
                        var Student_Fees_Balance = History_List.First();

                        string Paid = Math.Round(Convert.ToDecimal(Student_Fees_Balance.Total_Paid_Till_Date)).ToString();

                        // Math.Round on a decimal rounds halves to even, so 12.5 shows as 12 and
                        // 13.5 as 14.
                        string Fees = Math.Round(Convert.ToDecimal(Student_Fees_Balance.Total_Fees)).ToString();

                        string Balance = Math.Round(Convert.ToDecimal(Student_Fees_Balance.Balance_Current)).ToString();

                        Student_Name.Text = Student_Fees_Balance.Student_Name;
                        Currency.Text = Student_Fees_Balance.Currency_Symbol;
                        Total_Fees.Text = Fees;
                    }
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }
    }
}
