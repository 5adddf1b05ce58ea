/*
 * Shows the notices that a role can see for an institute, academic year and date, and lets the
 * user open files attached to a notice. On construction, and again whenever a date is picked, the
 * page builds a query from the App.Current.Properties session values and the picker date and calls
 * the notices API. The returned list is bound to the NoticeInfo list. Each row's download button
 * then fetches that notice's file paths and opens them in the system launcher. The back button
 * leads to a fresh Modules page instead of popping this one.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using Syncfusion.XForms.Pickers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DateChangedEventArgs = Syncfusion.XForms.Pickers.DateChangedEventArgs;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Notices : ContentPage
    {
        /// <summary>
        /// Role and institute come from the caller here, but later date changes read them from
        /// App.Current.Properties, so the two sources should agree.
        /// </summary>
        public Notices(int? Role_ID, long? Inst_ID)
        {
            InitializeComponent();
            // Only the button label is set to today; the query date is still read from
            // DatePicker.Date.
            Date_PickerButton.Text = DateTime.Now.ToString("dd-MMM-yyyy");
            GetNoticeInfo(Role_ID, Inst_ID);
        }

        public Notices()
        {
            InitializeComponent();
        }

        /// <summary>
        /// async void, so the constructor does not wait for it and the page appears before the data
        /// arrives.
        /// </summary>
        public async void GetNoticeInfo(int? Role_ID, long? Inst_ID)
        {
            var User_Id = Convert.ToInt32(App.Current.Properties["User_Id"]);
            var AY_ID = Convert.ToInt64(App.Current.Properties["AY_ID"]);

            // Year, month and day are joined without zero padding, so month 3 and day 5 give
            // "yyyy-3-5".
            String Date_filter = Convert.ToDateTime(DatePicker.Date).Year.ToString() + "-" + Convert.ToDateTime(DatePicker.Date).Month.ToString() + "-" + Convert.ToDateTime(DatePicker.Date).Day.ToString();

            try
            {
                HttpClient client = new HttpClient();

                string URL_NoticeInfo = App.ApiUrl + "API/MobileApp_Api_Notices/GetNotice_Role?Role_ID=" + Role_ID + "&Inst_ID=" + Inst_ID + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Date=" + Date_filter;
                var content_NoticeInfo = await client.GetAsync(URL_NoticeInfo);
                var jsonString_NoticeInfo = content_NoticeInfo.Content.ReadAsStringAsync();
                // Any failure in the request, reading or parsing ends in the catch and shows the
                // connection alert.
                var List_NoticeInfo = JsonConvert.DeserializeObject<List<CustomNotices>>(jsonString_NoticeInfo.Result).ToList();

                // The header labels are filled only when notices come back; on an empty result
                // they and the list stay as they were.
                if (List_NoticeInfo.Count > 0)
                {
                    // The institute name comes from the newest notice by issue date, while the
                    // other header fields come from the first notice in server order.
                    lbl_Institute.Text = List_NoticeInfo.OrderByDescending(c=>c.Notice_Issue_Date).First().Inst_FullName;
                    lbl_Date.Text = string.Format("{0:dd-MMM-yyyy}", List_NoticeInfo.First().Notice_Issue_Date);
                    lbl_Notice_Title.Text = List_NoticeInfo.First().Notice_Title;
                    lbl_AY.Text = List_NoticeInfo.First().Academic_Year_Caption;
                    lbl_Notice_Text.Text = List_NoticeInfo.First().Notice_Text;
                    NoticeInfo.ItemsSource = List_NoticeInfo;
                }
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        //Back Button Pressed
        protected override bool OnBackButtonPressed()
        {
            // Returning true tells the platform the back press is handled, so the page is not
            // popped; a Modules page is pushed modally instead, using the role stored in the
            // session.
            Modules mn = new Modules(Convert.ToInt64(App.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(mn, false);
            NavigationPage.SetHasNavigationBar(mn, false);
            Navigation.PushModalAsync(mn);
            return true;
        }

        /// <summary>
        /// Runs the same query as GetNoticeInfo for the chosen date but only rebinds the list, so
        /// the header labels keep their earlier values.
        /// </summary>
        private async void DatePicker_OkButtonClicked(object sender, DateChangedEventArgs e)
        {
            Date_PickerButton.Text = string.Format("{0:dd-MMM-yyyy}", e.NewValue);

            String Date_filter = Convert.ToDateTime(DatePicker.Date).Year.ToString() + "-" + Convert.ToDateTime(DatePicker.Date).Month.ToString() + "-" + Convert.ToDateTime(DatePicker.Date).Day.ToString();
            var User_Id = Convert.ToInt32(App.Current.Properties["User_Id"]);
            var AY_ID = Convert.ToInt64(App.Current.Properties["AY_ID"]);
            var Role_Id = Convert.ToInt64(App.Current.Properties["Role_ID"]);
            var Inst_Id = Convert.ToInt64(App.Current.Properties["Inst_ID"]);

            try
            {
                HttpClient client = new HttpClient();

                string URL_NoticeInfo = App.ApiUrl + "API/MobileApp_Api_Notices/GetNotice_Role?Role_ID=" + Role_Id + "&Inst_ID=" + Inst_Id + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Date=" + Date_filter;
                var content_NoticeInfo = await client.GetAsync(URL_NoticeInfo);
                var jsonString_NoticeInfo = content_NoticeInfo.Content.ReadAsStringAsync();
                var List_NoticeInfo = JsonConvert.DeserializeObject<List<CustomNotices>>(jsonString_NoticeInfo.Result).ToList();

                // An empty result binds an empty list and clears the rows that were shown before.
                NoticeInfo.ItemsSource = List_NoticeInfo;
            }
            catch (Exception)
            {
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        private void Date_PickerButton_Clicked(object sender, EventArgs e)
        {
            DatePicker.IsOpen = true;
        }

        private async void Download_Clicked(object sender, EventArgs e)
        {
            var User_Id = Convert.ToInt32(App.Current.Properties["User_Id"]);
            var AY_ID = Convert.ToInt64(App.Current.Properties["AY_ID"]);
            var Role_ID = Convert.ToInt64(App.Current.Properties["Role_ID"]);
            var Inst_ID = Convert.ToInt64(App.Current.Properties["Inst_ID"]);
            // The sender is the row's button, and its BindingContext is the CustomNotices item of
            // that row.
            var button = (Syncfusion.XForms.Buttons.SfButton)sender;
            var bindingContext = (CustomNotices)button.BindingContext;
            long? Notice_ID = Convert.ToInt64(bindingContext.Notice_ID);
            if(Notice_ID == null)
            {
                await DisplayAlert("NO FILE", "Dear User, there is NO FILE to DOWNLOAD!", "OK");
            }
            else if (button.Text == "No Files!")
			{
                await DisplayAlert("NO FILE", "Dear User, there is NO FILE to DOWNLOAD!", "OK");
			}
			else
			{
                try
                {
                    HttpClient client = new HttpClient();

                    string URL_Notice = App.ApiUrl + "API/MobileApp_Api_Notices/GetNoticeFile?Notice_ID=" + Notice_ID;
                    var content_NoticeInfo = await client.GetAsync(URL_Notice);
                    var jsonString_NoticeInfo = content_NoticeInfo.Content.ReadAsStringAsync();
                    var List_NoticeInfo = JsonConvert.DeserializeObject<List<NoticeFiles>>(jsonString_NoticeInfo.Result).ToList();
                    // The files open one after another, each waiting for the launcher; if one path
                    // is not a valid URI, the files after it are not opened and the download alert
                    // is shown.
                    foreach (var item in List_NoticeInfo)
                    {
                        await Launcher.OpenAsync(new Uri(item.Upload_File_Path));
                    }
                }
                catch (Exception)
                {
                    await DisplayAlert("ERROR!", "Dear User, the file could not be downloaded!", "OK");
                }
            }
           
        }
    }
}
