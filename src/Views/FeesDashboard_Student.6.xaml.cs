using System.Runtime.ConstrainedExecution;
using ZensaVik.Models;
using ZensaVik.PartialViews;
using ZensaVik.ViewModels;
using Syncfusion.SfCalendar.XForms;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeesDashboard_Student : ContentPage
    {
    }
}
