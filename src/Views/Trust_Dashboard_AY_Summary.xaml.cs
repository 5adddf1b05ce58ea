/*
 * Shows a chart of confirmed admissions per institution for one academic year. The constructor
 * fills the AYList combo box with academic years from the API and preselects the requested year.
 * The selection handler then fetches per-institution student counts for the selected year. It
 * rebuilds AYWiseCount from them and binds it to StatusBarChart.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfChart.XForms;
using Newtonsoft.Json;
using System.Net.Http;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System;
using ZensaVik.Models;
using Syncfusion.XForms.ComboBox;
using System.Linq;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Trust_Dashboard_AY_Summary : ContentPage
    {
        public ObservableCollection<ChartDataPoint> AYWiseCount { get; set; }
        public Trust_Dashboard_AY_Summary(long? AY_ID)
        {
            AYWiseCount = new ObservableCollection<ChartDataPoint>();
            // Must run before GetAYList, which writes to the AYList control that this creates.
            InitializeComponent();
            if (AY_ID == null)
                AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
            GetAYList(AY_ID);
        }
        public async void GetAYList(long? AY_ID)
        {
            try
            {
                HttpClient client = new HttpClient();

                var response = await client.GetAsync($"{App.ApiUrl}API/MobileApp_Api_CMR/Get_AY_List");
                var json = response.Content.ReadAsStringAsync().Result;
                var data = JsonConvert.DeserializeObject<List<CurrentAYList>>(json).ToList();

                AYList.DataSource = data;

                if (data.Count() > 0)
                {
                    // If no year matches AY_ID, First throws and the empty catch leaves nothing
                    // selected.
                    AYList.SelectedValue = data.Where(a => a.AY_ID == AY_ID).First().AY_ID;
                    AYList.SelectedItem = data.Where(a => a.AY_ID == AY_ID).First().Academic_Year_Caption;
                }
            }
            catch (Exception) { }
        }

        public async void GetAYWiseSummary_Selected_AY(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            AYWiseCount = new ObservableCollection<ChartDataPoint>();
            // A null SelectedValue converts to 0, which is then sent as the year.
            long? AY_ID = Convert.ToInt64(AYList.SelectedValue);


            try
            {
                HttpClient client = new HttpClient();

                var response = await client.GetAsync($"{App.ApiUrl}API/MobileApp_Api_Trust/Get_Inst_AY_STudent_Count?AY_ID=" + AY_ID);
                var json = response.Content.ReadAsStringAsync().Result;
                var data = JsonConvert.DeserializeObject<List<Custom_Inst_AY_Student_Count>>(json).ToList();

                Header_Main.Text = "Confirmed Admission Count";

                if (data.Count() > 0)
                {
                    Title.Text = data.First().AY_Caption;
                    foreach (var i in data)
                    {
                        double count = Convert.ToDouble(i.Count);
                        // Institutions with a zero count are left off the chart, so every count
                        // being zero gives an empty chart under a real title.
                        if (count > 0)
                            AYWiseCount.Add(new ChartDataPoint(i.Inst_Title, count));
                    }
                }
                else
                {
                    Title.Text = "NO DATA!";
                    AYWiseCount.Add(new ChartDataPoint("No Data", 0));
                }
                // The collection is new on each selection, so the chart must be pointed at it
                // again.
                StatusBarChart.ItemsSource = AYWiseCount;
            }
            catch (Exception)
            {
                // Any failure, including a parse error, shows this connection message.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
    }
}
