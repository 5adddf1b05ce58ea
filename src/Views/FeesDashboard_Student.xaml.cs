/*
 * Shows a student's fee dashboard and starts online payments. The constructor starts five fetches
 * for fees, misc charges, installments and two payment histories. Each fetch gets JSON from the
 * fees API, deserializes it into a list and binds it to one view. Button handlers read the bound
 * row from the button's BindingContext and ask the API for a payment path. That path is joined to
 * App.ApiUrl and opened in a WebViewPage. The session ids in Application.Current.Properties must
 * be set before the page is built, because the fields read them at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using ZensaVik.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Net.Http.Headers;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeesDashboard_Student : Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Field initializers run before the constructor body. A missing key makes the Properties
        /// indexer throw, and a stored null converts to 0.
        /// </summary>
        int User_ID = Convert.ToInt32(Application.Current.Properties["User_Id"]);
        int Student_ID = Convert.ToInt32(Application.Current.Properties["Student_ID"]);
        int AY_ID = Convert.ToInt32(Application.Current.Properties["AY_ID"]);
        string ClientURL = App.ApiUrl;
        /// <summary>
        /// Inside the constructor the AY_ID parameter hides the AY_ID field, so the loads use the
        /// passed year. Pay_Misc_Fees_Button_Clicked later uses the field read from Properties.
        /// </summary>
        public FeesDashboard_Student(int? Student_Id, long? AY_ID)
        {
            InitializeComponent();
            // These async void calls are not awaited. The five requests overlap and may finish in
            // any order, which works because each one writes a different view's ItemsSource.
            GetStudentFees(Student_Id);
            GetMiscPayment(AY_ID, Student_Id);
            GetFeesInstallment(Student_Id, AY_ID);
            GetFeesPaymentMisc_History(Student_Id, AY_ID);
            GetFeesPaymentMain_History(Student_Id);
        }

        /// <summary>
        /// Loads the student's fee rows into listView_Student_Fees. PayButton_Clicked and
        /// PayButtonRandom_Clicked later read those rows back as Custom_Student_Fees. Any
        /// exception, such as a network error or a body that does not parse, is caught silently and
        /// leaves the list unchanged.
        /// </summary>
        public async void GetStudentFees(int? Student_Id)
        {
            try
            {
                List<Models.Custom_Student_Fees> Fee_List = new List<Models.Custom_Student_Fees>();
                var httpClient_Getfees = new HttpClient();
                var JSON_GetFees = await httpClient_Getfees.GetAsync(ClientURL + "/API/MobileApp_Api_Fees/Get_Student_Fees?Student_ID=" + Student_Id);
                var JSON_Data_Fees = JSON_GetFees.Content.ReadAsStringAsync().Result;
                Fee_List = JsonConvert.DeserializeObject<List<Models.Custom_Student_Fees>>(JSON_Data_Fees).ToList();
                listView_Student_Fees.ItemsSource = Fee_List.ToList();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Loads the misc charges for the given year into Misc_Fees_CollectionView.
        /// Pay_Misc_Fees_Button_Clicked later reads those rows back as Fees_Student_Misc.
        /// </summary>
        public async void GetMiscPayment(long? AY_ID, int? Student_Id)
        {
            try
            {
                List<Models.Fees_Student_Misc> Misc_Payment_Lst = new List<Models.Fees_Student_Misc>();
                var httpClient_Misc = new HttpClient();
                var JSON_Misc = await httpClient_Misc.GetAsync(App.ApiUrl + "API/MobileApp_Api_Fees/GetMiscPayment?AY_ID=" + AY_ID + "&Student_ID=" + Student_Id);
                var JSON_Misc_Payment = JSON_Misc.Content.ReadAsStringAsync().Result;
                Misc_Payment_Lst = JsonConvert.DeserializeObject<List<Models.Fees_Student_Misc>>(JSON_Misc_Payment).ToList();
                Misc_Fees_CollectionView.ItemsSource = Misc_Payment_Lst.ToList();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Loads the installment schedule into listView_Fees_Installment. PayInstallment_Clicked
        /// reads those rows for its ids and amount.
        /// </summary>
        public async void GetFeesInstallment(int? Student_Id, long? AY_ID)
        {
            try
            {
                List<Models.Custom_Fees_Installment> Installment_Lst = new List<Models.Custom_Fees_Installment>();
                var httpClient_Installment = new HttpClient();
                var JSON_Installment = await httpClient_Installment.GetAsync(App.ApiUrl + "API//MobileApp_Api_Fees//Get_Student_FeesInstallment?Student_ID=" + Student_Id + "&AY_ID=" + AY_ID + " ");
                var JSON_Data_Installment = JSON_Installment.Content.ReadAsStringAsync().Result;
                Installment_Lst = JsonConvert.DeserializeObject<List<Models.Custom_Fees_Installment>>(JSON_Data_Installment).ToList();
                listView_Fees_Installment.ItemsSource = Installment_Lst.ToList();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Loads the misc payment history for one year. The query key here is Student_Id, not the
        /// Student_ID used by the fee calls.
        /// </summary>
        public async void GetFeesPaymentMisc_History(int? Student_Id, long? AY_ID)
        {
            try
            {
                List<Models.Payment_History_Misc> Fees_Payment_History_Misc_List = new List<Models.Payment_History_Misc>();
                var httpclient_Fees_Payment_History_Misc = new HttpClient();
                var JSON_GetPaymentMisc = await httpclient_Fees_Payment_History_Misc.GetAsync(App.ApiUrl + "API/MobileApp_Api_Fees/GetPaymentHistoryMisc_Student?Student_Id=" + Student_Id + "&AY_ID=" + AY_ID);
                var JSON_Data_Fees_Payment_History_Misc = JSON_GetPaymentMisc.Content.ReadAsStringAsync().Result;
                Fees_Payment_History_Misc_List = JsonConvert.DeserializeObject<List<Models.Payment_History_Misc>>(JSON_Data_Fees_Payment_History_Misc).ToList();
                listView_Payment_History_Misc.ItemsSource = Fees_Payment_History_Misc_List.ToList();
            }
            catch (Exception es)
            {
            }
        }

        /// <summary>
        /// Loads the main fee payment history. Only the student id is sent, with no year filter.
        /// </summary>
        public async void GetFeesPaymentMain_History(int? Student_Id)
        {
            try
            {
                List<Models.Custom_Student_FeesPayment_History> Fees_Payment_History_Main_List = new List<Models.Custom_Student_FeesPayment_History>();
                var httpclient_Fees_Payment_History_Main = new HttpClient();
                var JSON_GetPaymentMain = await httpclient_Fees_Payment_History_Main.GetAsync(App.ApiUrl + "API//MobileApp_Api_Fees//GetPaymentHistoryMain_Student?Student_Id=" + Student_Id);
                var JSON_Data_Fees_Payment_History_Main = JSON_GetPaymentMain.Content.ReadAsStringAsync().Result;
                Fees_Payment_History_Main_List = JsonConvert.DeserializeObject<List<Models.Custom_Student_FeesPayment_History>>(JSON_Data_Fees_Payment_History_Main).ToList();
                listView_Payment_History_Main.ItemsSource = Fees_Payment_History_Main_List.ToList();
            }
            catch (Exception es)
            {
            }
        }


        /// <summary>
        /// Gets a relative payment path for one misc charge and opens it in a WebViewPage on the
        /// navigation stack.
        /// </summary>
        public async void GetPayMiscURL(int? User_Id, int? Student_Id, int? AY_ID, long? Fee_Misc_Structure_ID, long? Fees_Misc_Student_ID)
        {
            try
            {
                string URL = "";
                var httpClient_PayMisc = new HttpClient();
                var JSON_PayMisc = await httpClient_PayMisc.GetAsync(App.ApiUrl + "API/MobileApp_Api_Fees/PayMisc_URL?UserID=" + User_Id + "&Student_ID=" + Student_Id + "&AY_ID=" + AY_ID + "&Fee_Misc_Structure_ID=" + Fee_Misc_Structure_ID + "&Fees_Misc_Student_ID=" + Fees_Misc_Student_ID);
                // The body is read as a JSON string literal, and deserializing it removes the
                // surrounding quotes.
                URL = JsonConvert.DeserializeObject<string>(JSON_PayMisc.Content.ReadAsStringAsync().Result);
                // Trimming the trailing slash keeps the join to a single separator. For example, a
                // base ending in "/" plus a returned "/Pay/7" gives base + "/Pay/7".
                URL = App.ApiUrl.TrimEnd('/') + URL;
                await Navigation.PushAsync(new WebViewPage(URL));
            }
            catch (Exception es)
            {

            }
        }
        /// <summary>
        /// Builds the main fee payment request. Fees_Installment_Settings_ID is null when the whole
        /// balance is paid and set when one installment is paid. The request URL is filled from the
        /// User_ID field.
        /// </summary>
        public async void GetPayNowURL(long? Fees_Student_Fee_ID, long? Fees_Installment_Settings_ID, decimal? orderAmount, int? UserID)
        {
            try
            {
                string URL = "";
                var httpclient_cf = new HttpClient();
                var Json_Result_cf = await httpclient_cf.GetAsync(App.ApiUrl + "API/MobileApp_Api_Fees/GetMainPaymentURL?Fees_Student_Fee_ID=" + Fees_Student_Fee_ID +
                "&Fees_Installment_Settings_ID=" + Fees_Installment_Settings_ID + "&orderAmount=" + orderAmount + "&UserID=" + User_ID);
                URL = JsonConvert.DeserializeObject<string>(Json_Result_cf.Content.ReadAsStringAsync().Result);
                URL = App.ApiUrl.TrimEnd('/') + URL;
                await Navigation.PushAsync(new WebViewPage(URL));
            }
            catch (Exception ec)
            {

            }
        }

        public void PayNowClicked(object sender, EventArgs e)
        {
        }

        internal async void PayButtonRandom_Clicked(object sender, EventArgs e)
        {
            // The tapped button's BindingContext is the row it was drawn for. The cast throws if
            // the button sits in a template for another model.
            var selectedItem = (Custom_Student_Fees)((Button)sender).BindingContext;
            await Navigation.PushAsync(new Fees_Receipt_Online_RandomPayment(Convert.ToInt32(selectedItem.Fees_Student_Fee_ID), User_ID));
        }

        private void PayInstallment_Clicked(object sender, EventArgs e)
        {
            var selectedItem = (Custom_Fees_Installment)((Button)sender).BindingContext;
            // Pays a single installment: the order amount is the row's Installment_Applicable.
            GetPayNowURL(selectedItem.Fees_Student_Fee_ID, selectedItem.Fees_Installment_Settings_ID, selectedItem.Installment_Applicable, User_ID);
        }

        internal void PayButton_Clicked(object sender, EventArgs e)
        {
            var selectedItem = (Custom_Student_Fees)((Button)sender).BindingContext;
            // Pays the full outstanding balance. A null installment id sends an empty value for
            // that query key.
            GetPayNowURL(selectedItem.Fees_Student_Fee_ID, null, selectedItem.Balance_Amount, User_ID);
        }
        private void Pay_Misc_Fees_Button_Clicked(object sender, EventArgs e)
        {
            var selectedItem = (Fees_Student_Misc)((Button)sender).BindingContext;
            // User_ID, Student_ID and AY_ID come from the fields read from Properties, not from
            // the constructor arguments.
            GetPayMiscURL(User_ID, Student_ID, AY_ID, selectedItem.Fee_Misc_Structure_ID, selectedItem.Fees_Misc_Student_ID);
        }

        /// <summary>
        /// Back is handled here instead of popping the page. Returning true stops the default
        /// navigation, and a Modules page for the stored role is pushed modally with no back button
        /// or navigation bar.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            long Role_ID = Convert.ToInt64(Application.Current.Properties["Role_ID"]);
            Modules nv = new Modules(Role_ID);
            NavigationPage.SetHasBackButton(nv, false);
            NavigationPage.SetHasNavigationBar(nv, false);
            // The push is started but not awaited, because OnBackButtonPressed must return a bool
            // at once.
            base.Navigation.PushModalAsync(nv);
            return true;
        }
    }
}
