using Syncfusion.XForms.DataGrid;
using Syncfusion.XForms.DataGrid.Helpers;
using Syncfusion.XForms.DataGrid.Styles;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZensaVik.Services;
using ZensaVik.Helpers;
using Newtonsoft.Json;
using Syncfusion.SfPicker.XForms;
using Syncfusion.SfComboBox.XForms;
using Syncfusion.SfCalendar.XForms;
using Xamarin.Essentials;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HR_Employee_Attendance : ContentPage
    {
    }
}
