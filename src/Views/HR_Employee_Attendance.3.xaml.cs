using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZensaVik.Services;
using ZensaVik.Helpers;
using Newtonsoft.Json;
using Syncfusion.SfCalendar.XForms;
using Xamarin.Essentials;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HR_Employee_Attendance : ContentPage
    {
    }
}
