using Syncfusion.SfCalendar.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HR_Leave_Application_Comp_Off : ContentPage
	{
		
	}
}
