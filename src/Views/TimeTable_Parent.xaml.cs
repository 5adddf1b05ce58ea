/*
 * Fetches today's timetable for a parent from the web API and binds it to the page's list. The
 * constructor starts the fetch right after building the view, so the list fills in once the
 * request completes. The hardware back button opens the modules page modally instead of going
 * back.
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
    public partial class TimeTable_Parent : ContentPage
    {
        public TimeTable_Parent(int? User_Id, long? AY_ID)
		{
			InitializeComponent();
            GetTimeTableInfo(User_Id,AY_ID);
		}
        public async void GetTimeTableInfo(int? User_Id, long? AY_ID)
        {
            // The date goes into the query as a long date string in the device's current culture.
            var DateOfDay = DateTime.Now.ToLongDateString();
            var TIme_TableInfoURl = App.ApiUrl + "API/MobileApp_Api_TimeTable/GetTimeTable_Parent?User_Id=" + User_Id + "&AY_ID=" + AY_ID+"&Date="+ DateOfDay;
            try
            {
                var client_LT = new HttpClient();
                var response_TimeTable = await client_LT.GetAsync(TIme_TableInfoURl);
                var Get_TimeTableInforesults = response_TimeTable.Content.ReadAsStringAsync().Result;
                // Only entries whose Is_Exception is true are dropped; both false and null are
                // kept.
                var filterdata_TimeTable = JsonConvert.DeserializeObject<List<Custom_TimeTableInfo>>(Get_TimeTableInforesults).ToList().Where(a => a.Is_Exception == false || a.Is_Exception == null).ToList();
                List<Custom_TimeTableInfo> List_timeTableInfo = new List<Custom_TimeTableInfo>();
                foreach (var item in filterdata_TimeTable)
                {
                    // Each entry is copied into a new object that also carries display strings for
                    // the date and the start and end times.
                    var ToDate_StirngFormat = Convert.ToDateTime(item.Date).ToLongDateString();
                    var From_HTime_StirngFormat = Convert.ToDateTime(item.From_Time).ToLongTimeString();
                    var To_HTime_StirngFormat = Convert.ToDateTime(item.To_Time).ToLongTimeString();
                    List_timeTableInfo.Add(new Custom_TimeTableInfo { Exception_Message=item.Exception_Message,Is_Exception= item.Is_Exception, Date_String= ToDate_StirngFormat,Class_Division=item.Class_Division,Inst_FullName= item.Inst_FullName,Subject_Name=item.Subject_Name,From_Time=item.From_Time,To_Time=item.To_Time, To_TimeString= To_HTime_StirngFormat, From_TimeString = From_HTime_StirngFormat,Employee_Name=item.Employee_Name});
                }
                // The second OrderBy re-sorts the whole list, so rows end up ordered by From_Time.
                // Because OrderBy is stable, rows with equal start times keep their Class_Division
                // order.
                TimeTableInfo_Parent.ItemsSource = List_timeTableInfo.OrderBy(a => a.Class_Division).ToList().OrderBy(a => a.From_Time).ToList();
            }
            catch (Exception)
            {
                // Any failure shows this message, including a parse or conversion error.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }
        protected override bool OnBackButtonPressed()
        {
            Modules mo = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(mo, false);
            NavigationPage.SetHasNavigationBar(mo, false);
            Navigation.PushModalAsync(mo);
            // Returning true marks the back press as handled, so this page is not popped.
            return true;
        }
    }
}
