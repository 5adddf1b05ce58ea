/*
 * Lets the employee pick a month and year and view that period's pay slip certificate. On button
 * click it asks the API for the pay slip of the stored employee. If a positive PaySlip_ID comes
 * back, it loads a report URL built from that ID into the WebView. Otherwise it shows a "No data
 * found" message.
 */
using ZensaVik.Models;
using ZensaVik.CommonMethodRespository;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Payroll_PaySlip_CertificateEmp : ContentPage
    {
        public ObservableCollection<Months> Months = new ObservableCollection<Months>();
        public ObservableCollection<Years> Years = new ObservableCollection<Years>();

        /// <summary>
        /// Read once, when the page is created, from values kept in Application.Current.Properties;
        /// Convert.ToInt64 turns a null value into 0.
        /// </summary>
        Int64? Employee_ID = Convert.ToInt64(Application.Current.Properties["Employee_ID"]), Inst_ID = Convert.ToInt64(Application.Current.Properties["Inst_ID"]);



        public Payroll_PaySlip_CertificateEmp()
        {
           

            InitializeComponent();

            
            Year_Combobox.DataSource = CMR.GetYears();
            Year_Combobox.SelectedValue = DateTime.Now.Year;

            Month_Combobox.DataSource = CMR.GetMonths();
            // SelectedIndex is zero-based, so in March (month 3) item 2 is selected.
            Month_Combobox.SelectedIndex = DateTime.Now.Month - 1;
        }

        async void SfButton_Clicked(System.Object sender, System.EventArgs e)
        {
            Years SelectedYear = (Years)Year_Combobox.SelectedItem;
            Months SelectedMonth = (Months)Month_Combobox.SelectedItem;

            Payroll_PaySlip_Info Payroll_PaySlip_Info = new Payroll_PaySlip_Info();

            try
            {

                // A failed request or parse is swallowed here, so the newly created
                // Payroll_PaySlip_Info stays in place and the PaySlip_ID check below decides what
                // is shown.
                try
                {
                    var client = new HttpClient();
                    // The employee, month and year are concatenated into the query string; .Result
                    // blocks until the response body has been read.
                    var response = (await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_HRMS/Get_EmpPaySlip?Employee_ID=" + Employee_ID + "&Month=" + SelectedMonth.Month + "&Year=" + SelectedYear.Year)).Content.ReadAsStringAsync().Result;

                    Payroll_PaySlip_Info = Newtonsoft.Json.JsonConvert.DeserializeObject<Payroll_PaySlip_Info>(response);
                }
                catch (Exception )
                {

                }

                if( Payroll_PaySlip_Info.PaySlip_ID > 0)
                {
                    // ParameterList carries comma-separated name=value pairs that the report
                    // viewer receives as report parameters.
                    var lnk = App.ApiUrl + "ReportViewer/ViewReport?ReportName=RPT_Payroll_PaySlip_Certificate&ParameterList=Inst_ID="+ Inst_ID +",PaySlip_ID=" + Payroll_PaySlip_Info.PaySlip_ID + ",HR_Leave_Year_ID=" + Payroll_PaySlip_Info.HR_Leave_Year_ID + ",Employee_ID=" + Employee_ID + "";

                    // Clears any earlier "No data found" text before the report is shown.
                    Message.Text = "";

                    WebView.Source = lnk;
                }
                else
                    Message.Text = "No data found for " + SelectedMonth.Month + " " + SelectedYear.Year;
            }
            catch(Exception)
            {

            }

        }
    }
}
