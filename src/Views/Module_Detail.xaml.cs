/*
 * Shows a list of HRMS sub-menu entries and opens the matching page when one is tapped. The
 * constructor filters a fixed set of entries by the module title and role name it is given, and
 * binds the result to the ModuleDetail list. Each tap is matched by its label to a page, which is
 * pushed onto the navigation stack. Employee_ID, Role_Name and Role_ID are read from
 * Application.Current.Properties, so those keys must be set before this page is created or used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Forms.Internals;
using Syncfusion.ListView.XForms;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Module_Detail : ContentPage
    {
        /// <summary>
        /// Every entry takes its Role_Name from the stored properties when the page instance is
        /// built, so the role filter only matches a role equal to that stored value.
        /// </summary>
        public List<SubMenus> Sub_Menus = new List<SubMenus>
        {
            new SubMenus
            {
                 Module    = "HRMS",
                 Role_Name =  Application.Current.Properties["Role_Name"].ToString(),
                 SubMenu   = "Leaves",
                 Icon     = "ApplyLeave.png"
            },
            new SubMenus
            {
                Module    = "HRMS",
                Role_Name =  Application.Current.Properties["Role_Name"].ToString(),
                SubMenu   = "Attendance",
                Icon     = "Sub_Attendance.png"
            },
            new SubMenus
            {
                 Module    = "HRMS",
                 Role_Name =  Application.Current.Properties["Role_Name"].ToString(),
                 SubMenu   = "Salary Advice",
                 Icon     = "SalaryAdvice.png"
            },
            new SubMenus
            {
                  Module    = "HRMS",
                  Role_Name =  Application.Current.Properties["Role_Name"].ToString(),
                  SubMenu   = "Salary Certificate",
                  Icon     = "SalaryCertificate.png"
            },
            new SubMenus
            {
                  Module    = "HRMS",
                  Role_Name =  Application.Current.Properties["Role_Name"].ToString(),
                  SubMenu   = "Comp. Off",
                  Icon     = "CompOff.png"
            },
            new SubMenus
            {
                  Module    = "HRMS",
                  Role_Name =  Application.Current.Properties["Role_Name"].ToString(),
                  SubMenu   = "OD Request",
                  Icon     = "OutdoorDuty.png"
            }
        };
        public Module_Detail(string Role_Name, string Title)
        {
            InitializeComponent();
            // InitializeComponent must run first because GetSubMenus assigns to the ModuleDetail
            // list it creates.
            GetSubMenus(Role_Name, Title);
        }
        public void GetSubMenus(string Role_Name, string Title)
        {
            // A stored Employee_ID of zero or less leaves the list with no items.
            if (Convert.ToInt64(Application.Current.Properties["Employee_ID"]) > 0)
            {
                // For example, the title "HRMS" with the stored role yields all six entries, while
                // any other title yields an empty list.
                ModuleDetail.ItemsSource = Sub_Menus.Where(a => a.Module == Title && a.Role_Name == Role_Name).ToList();
            }
        }

        /// <summary>
        /// Each label is checked in turn. Because the labels are distinct, at most one page is
        /// pushed, and a tap on an unknown label does nothing.
        /// </summary>
        private async void ModuleDetail_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var TappedMenu = e.ItemData as SubMenus;
            var Role_Name = Application.Current.Properties["Role_Name"].ToString();

            if (TappedMenu.SubMenu == "Leaves")
            {
               // The leave, attendance, comp-off and OD pages get the stored Employee_ID as an
               // int.
               await Navigation.PushAsync(new Attendance_Employee_Leave(Convert.ToInt32(Application.Current.Properties["Employee_ID"]))); 
            }
             
            if (TappedMenu.SubMenu == "Attendance")
            {
                await Navigation.PushAsync(new HRMS_Employee_Monthly_Attendance(Convert.ToInt32(Application.Current.Properties["Employee_ID"])));
            }
           
            if (TappedMenu.SubMenu == "Comp. Off")
            {
                await Navigation.PushAsync(new HR_Leave_Application_Comp_Off(Convert.ToInt32(Application.Current.Properties["Employee_ID"])));
            }
          
            if (TappedMenu.SubMenu == "OD Request")
            {
                await Navigation.PushAsync(new HR_OD_Duty_Request(Convert.ToInt32(Application.Current.Properties["Employee_ID"])));
            }
            
            if (TappedMenu.SubMenu == "Salary Advice")
            {
                // The two payroll pages are built without arguments.
                await Navigation.PushAsync(new Payroll_Salary_Advice_Self());
            }
            
            if (TappedMenu.SubMenu == "Salary Certificate")
            {
                await Navigation.PushAsync(new Payroll_PaySlip_CertificateEmp());
            }
            
        }

        /// <summary>
        /// Returning true cancels the default back navigation. Instead, a Modules page built from
        /// the stored Role_ID is shown modally, with no back button and no navigation bar.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            var home = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(home, false);
            NavigationPage.SetHasNavigationBar(home, false);
            Navigation.PushModalAsync(home);
            return true;
        }
        /// <summary>
        /// The Module and Role_Name fields feed the filter, SubMenu is the label matched on tap,
        /// and Icon names the image file shown for the entry.
        /// </summary>
        public class SubMenus
        {
            public string Module { get; set; }
            public string SubMenu { get; set; }
            public string Role_Name { get; set; }
            public string Icon { get; set; }
        }
    }
}
