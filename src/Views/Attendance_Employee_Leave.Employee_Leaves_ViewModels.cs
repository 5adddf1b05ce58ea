/*
 * Builds the compiled XAML page and makes an Employee_Leaves_ViewModels instance, given this
 * page's Navigation, the source for its bindings.
 */
using System.Net.Http;
using ZensaVik.Helpers;
using ZensaVik.Models.Dashboard;
using ZensaVik.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Employee_Leave : ContentPage
    {
        public Attendance_Employee_Leave()
        {
            InitializeComponent();

            // This is set after InitializeComponent, so the bindings the XAML declared resolve
            // against this view model.
            BindingContext= new Employee_Leaves_ViewModels()
            {
                Navigation = this.Navigation
            };
        }
    }
}
