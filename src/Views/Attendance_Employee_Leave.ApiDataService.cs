/*
 * Lists employee leaves for the signed-in user and opens a popup with one leave's details. Each
 * time the page appears, getData fetches the leaves through ApiDataService on a route chosen by
 * the user's group. The Appearing handler then has ILoadingListView reload LeaveList from whatever
 * Employee_Leaves holds at that moment. SetAttendanceCommand shows the detail popup for the leave
 * held in Result.Tag.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ZensaVik.Helper;
using ZensaVik.Model;
using ZensaVik.PopUpPages;
using ZensaVik.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ZensaVik.Model.EnumServiceMethod;
using static ZensaVik.Model.Model_UserSession;
using PancakeView = Xamarin.Forms.PancakeView;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Employee_Leave : ContentPage
	{

        #region Variables

        public Command SetAttendanceCommand { get; set; }

        string routeStr = GlobalVar.LeaveRoute;
        ApiDataService apiDataService;

        /// <summary>
        /// Set only by getData. It is null before the first fetch and keeps its old value for a
        /// user group the switch has no case for.
        /// </summary>
        ObservableCollection<Model.Model_Employee_Leave> Employee_Leaves;

        #endregion

        #region MainMethods

        public Attendance_Employee_Leave()
        {
            InitializeComponent();

            SetAttendanceCommand = new Command(async () => await ShowDetail());

            apiDataService = new ApiDataService(GlobalVar.baseUrl);

            LeaveList.ItemTemplate = LoadDataTemplate();

            Result.HelpTaped += Result_HelpTaped;

            this.Appearing += WhenPage_IsAppear;

        }

        /// <summary>
        /// Appearing is raised only after OnAppearing returns, and the async OnAppearing returns at
        /// its first pending await. So this reload can run before getData has replaced
        /// Employee_Leaves.
        /// </summary>
        async void WhenPage_IsAppear(object sender, EventArgs e)
        {
            LeaveList = await DependencyService.Get<ILoadingListView>().ListViewReload(Employee_Leaves);
        }

        protected override async void OnAppearing()
        {
            await getData();
            base.OnAppearing();
        }

        async Task getData()
        {
            // Each group reads its own route after GlobalVar.route, GlobalVar.routeGet and
            // LeaveRoute: EMPLOYEE "/Employee", ADMIN and MANAGER "/1", VICECHANCELLOR "/1,2",
            // CHANCELLOR "/1,2,3".
            switch (userSession.User_Group_Id)
            {
                case (short)EnumServiceMethod.UserGrup.EMPLOYEE:
                    {
                        // The first argument is Login.username and Login.password joined by a
                        // slash.
                        Employee_Leaves = await apiDataService.GET<Model.Model_Employee_Leave>(Login.username + "/" + Login.password, GlobalVar.route + GlobalVar.routeGet + routeStr + "/Employee");
                        break;
                    }
                case (short)EnumServiceMethod.UserGrup.ADMIN:
                case (short)EnumServiceMethod.UserGrup.MANAGER:
                    {
                        Employee_Leaves = await apiDataService.GET<Model.Model_Employee_Leave>(Login.username + "/" + Login.password, GlobalVar.route + GlobalVar.routeGet + routeStr + "/1");
                        break;
                    }
                case (short)EnumServiceMethod.UserGrup.VICECHANCELLOR:
                    {
                        Employee_Leaves = await apiDataService.GET<Model.Model_Employee_Leave>(Login.username + "/" + Login.password, GlobalVar.route + GlobalVar.routeGet + routeStr + "/1,2");
                        break;
                    }
                case (short)EnumServiceMethod.UserGrup.CHANCELLOR:
                    {
                        Employee_Leaves = await apiDataService.GET<Model.Model_Employee_Leave>(Login.username + "/" + Login.password, GlobalVar.route + GlobalVar.routeGet + routeStr + "/1,2,3");
                        break;
                    }
            }
        }

        #endregion

        #region OtherMethods

        void Result_HelpTaped(object sender, Model.TappedEventArgs e)
        {
            // Only writes the tapped item's type to the trace output.
            Trace.WriteLine(e.Item.GetType());
        }

        async Task ShowDetail()
        {
            // Result.Tag must hold the Model_Employee_Leave to show. Anything else fails the cast,
            // and a null Tag fails on leave.ID.
            Model.Model_Employee_Leave leave = (Model.Model_Employee_Leave)Result.Tag;
            await DependencyService.Get<IShowPopUp>().ShowDetail(new LeaveDetail(leave.ID));
        }

        #endregion
    }
}
