/*
 * Lets the signed-in employee choose a month and year and shows their salary advice report for
 * that period in a WebView. The constructor fills both combo boxes and preselects the current
 * period, and the button handler turns the selections into a report URL.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZensaVik.CommonMethodRespository;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms.PancakeView;
using ZensaVik.Models;
using ZensaVik.ViewModels;
using Syncfusion.XForms.ComboBox;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Payroll_Salary_Advice_Self : ContentPage
	{
        public ObservableCollection<Months> Months = new ObservableCollection<Months>();
        public ObservableCollection<Years> Years = new ObservableCollection<Years>();
        /// <summary>
        /// Both IDs are read once, when the page is constructed, so the keys must already exist in
        /// the application properties by then.
        /// </summary>
        long? Employee_ID = Convert.ToInt64(Application.Current.Properties["Employee_ID"]); long? Inst_ID = Convert.ToInt64(Application.Current.Properties["Inst_ID"]);
        public Payroll_Salary_Advice_Self ()
		{
			InitializeComponent ();
            Year_Combobox.DataSource = CMR.GetYears();
            Year_Combobox.SelectedValue = DateTime.Now.Year;
            Month_Combobox.DataSource = CMR.GetMonths();
            // SelectedIndex is zero-based, so the month number minus one is used; March (3)
            // selects index 2.
            Month_Combobox.SelectedIndex = DateTime.Now.Month-1;
        }

        private async void SfButton_Clicked(object sender, EventArgs e)
        {
            
            Years year = (Years)Year_Combobox.SelectedItem;
            Months month = (Months)Month_Combobox.SelectedItem;
            {
                try
                {
                    // Parameters follow ParameterList as comma-separated name=value pairs, for
                    // example Inst_ID=5,Month=3,…,Employee_ID=12.
                    string URL = (App.ApiUrl + "ReportViewer/ViewReport?ReportName=RPT_Payroll_Salary_Advice_Self&ParameterList=Inst_ID=" + Inst_ID + ",Month=" +month.Month + ",Year=" + year.Year + ",Employee_ID="+Employee_ID+"");
                    WebView.Source = URL;
                }
                catch (Exception ex)
                {

                }
            }
        }
    }
}
