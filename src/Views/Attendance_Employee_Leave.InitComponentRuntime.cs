/*
 * Builds the page's visual tree from its XAML at runtime, then stores three named controls (a
 * carousel, its indicator and a list view) in fields for the page's code to use.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Syncfusion.ListView.XForms;
using Newtonsoft.Json;
using Syncfusion.ListView.XForms.Control;
using Syncfusion.XForms.Buttons;
using Syncfusion.SfChart.XForms;
using Syncfusion.Licensing;
using System.Runtime.CompilerServices;
using ZensaVik.Models;
using ZensaVik.ViewModels;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Employee_Leave : ContentPage
    {
        private void __InitComponentRuntime()
        {
            // This must come first, because the FindByName lookups below search the element tree
            // that this call creates.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(Attendance_Employee_Leave));
            // Each lookup matches by the exact x:Name string in the XAML.
            this.Carousel_Leave_Type_Info = this.FindByName<CarouselView>("Carousel_Leave_Type_Info");
            this.IndicatorView = this.FindByName<IndicatorView>("IndicatorView");
            this.ListView_Applied_Leave_Status = this.FindByName<SfListView>("ListView_Applied_Leave_Status");
        }
    }
}
