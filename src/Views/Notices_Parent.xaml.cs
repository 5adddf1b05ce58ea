/*
 * Code-behind for a page that fetches notices for a role, institution, user and academic year from
 * the web API and lists them. The constructor hides the navigation bar and starts GetNoticeInfo,
 * which fills the NoticeInfo list without blocking page creation. DownloadClicked runs when a
 * row's button is pressed: it fetches the same notice list again, keeps only the notice whose ID
 * is the button's CommandParameter, and opens each of that notice's file paths as a URI. User_Id
 * and AY_ID are read from Application.Current.Properties, so they must be stored there before
 * either request runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using ZensaVik.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Notices_Parent : ContentPage
	{
        public Notices_Parent(long? Role_ID ,long? Inst_ID)
		{
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            GetNoticeInfo(Role_ID , Inst_ID);
        }

        /// <summary>
        /// async void: the constructor cannot await this, so the page appears before the list is
        /// filled, and an exception thrown here is not returned to a caller: it is caught here.
        /// </summary>
        public async void GetNoticeInfo(long? Role_ID , long? Inst_ID)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            try
            {
                var client = new HttpClient();
                // String concatenation turns a null Role_ID or Inst_ID into an empty value, for
                // example "Role_ID=&Inst_ID=5".
                var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_Notices/GetNotice_Role?Role_ID=" + Role_ID + "&Inst_ID=" + Inst_ID + "&User_Id="+ Application.Current.Properties["User_Id"] +"&AY_ID="+ Application.Current.Properties["AY_ID"] + "");
                var responseFormApi = response.Content.ReadAsStringAsync().Result;

                List<CustomNotices> RecentNotices = JsonConvert.DeserializeObject<List<CustomNotices>>(responseFormApi).ToList();

                var NoticeFiles = new List<NoticeFiles>();
                // Notices with Is_Exception set to true skip this formatting but stay in
                // RecentNotices, so they are still listed, without a date string or download text.
                foreach (var a in RecentNotices.Where(a => a.Is_Exception == false || a.Is_Exception == null))
                {
                    // Each notice gets its own try, so one notice that fails here does not stop
                    // the others from being processed or the list from being shown.
                    try
                    {
                        a.Notice_Issue_DateString = Convert.ToDateTime(a.Notice_Issue_Date).ToLongDateString();
                        // A notice with a null file list gets "NO FILE!", and the Count() call
                        // below then throws into the empty catch, so the notice keeps that text.
                        if (a.NoticeFiles == null)
                        {
                            a.Download_Text = "NO FILE!";
                        }
                        if (a.NoticeFiles.Count() > 0)
                        {
                            // For example, a notice with 3 files gets "Download 3 file(s)".
                            a.Download_Text = "Download " + a.NoticeFiles.Count() + " file(s)";
                        }
                        foreach (var b in a.NoticeFiles)
                        {
                            NoticeFiles.Add(new NoticeFiles { Notice_File_ID = b.Notice_File_ID, Notice_ID = b.Notice_ID, Upload_File = b.Upload_File, Upload_File_Path = b.Upload_File_Path, Notice_Title = a.Notice_Title });
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                // With 101 or more notices, only the first 100 are shown. With 100 or fewer, all are
                // shown.
                if (RecentNotices.Count() > 100)
                {
                    NoticeInfo.ItemsSource = RecentNotices.Take(100).ToList();
                }
                else
                {
                    NoticeInfo.ItemsSource = RecentNotices;
                }            
            }
            catch (Exception)
            {
                // Any failure in the request, reading the body or deserializing lands here, so
                // every such error is reported as a connection problem.
                await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
            }
        }

        public async void DownloadClicked(object sender, EventArgs e)
        {
            int User_Id = Convert.ToInt32(Application.Current.Properties["User_Id"]);
            Int64 AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
            // Role and institution come from application properties here, not from the values the
            // page was constructed with.
            Int64? Role_ID = Convert.ToInt64(Application.Current.Properties["Role_ID"]);
            Int64? Inst_ID = Convert.ToInt64(Application.Current.Properties["Inst_ID"]);

            Button btn = (Button)sender;

            // Matches the "NO FILE!" value that GetNoticeInfo gives Download_Text. The alert is
            // not awaited, so the handler returns at once.
            if (btn.Text == "NO FILE!")
            {
                DisplayAlert("NO FILE", "Dear User, there is NO FILE to DOWNLOAD!", "OK");
            }
            else
            {
                // The button's CommandParameter is taken as the ID of the notice whose files
                // should be opened.
                Int64? Notice_ID = Convert.ToInt64(btn.CommandParameter);
                try
                {
                    var client = new HttpClient();
                    // The full list is requested again with the same query and then narrowed to
                    // one notice below, rather than reusing the list already shown.
                    var response = await client.GetAsync(App.ApiUrl + "API/MobileApp_Api_Notices/GetNotice_Role?Role_ID=" + Role_ID + "&Inst_ID=" + Inst_ID + "&User_Id="+ Application.Current.Properties["User_Id"] + "&AY_ID=" + Application.Current.Properties["AY_ID"] + "");
                    var responseFormApi = response.Content.ReadAsStringAsync().Result;

                    List<CustomNotices> RecentNotices = JsonConvert.DeserializeObject<List<CustomNotices>>(responseFormApi).ToList().Where(a => a.Notice_ID == Notice_ID).ToList();

                    var NoticeFiles = new List<NoticeFiles>();
                    foreach (var a in RecentNotices.Where(a => a.Is_Exception == false || a.Is_Exception == null))
                    {
                        try
                        {
                            a.Notice_Issue_DateString = Convert.ToDateTime(a.Notice_Issue_Date).ToLongDateString();
                            foreach (var b in a.NoticeFiles)
                            {
                                NoticeFiles.Add(new NoticeFiles { Notice_File_ID = b.Notice_File_ID, Notice_ID = b.Notice_ID, Upload_File = b.Upload_File, Upload_File_Path = b.Upload_File_Path, Notice_Title = a.Notice_Title });
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    // Files with no path are skipped. Every other file is opened in turn, so a
                    // notice with several files opens several URIs.
                    foreach (var b in NoticeFiles.Where(a => a.Upload_File_Path != null))
                    {
                        // A path that is not a valid absolute URI throws here and ends up in the
                        // connection alert below.
                        Device.OpenUri(new Uri(b.Upload_File_Path));
                    }
                }
                catch (Exception)
                {
                    await DisplayAlert("ERROR!", "Dear User, please check your internet connection!", "OK");
                }

            }
        }
    }
}
