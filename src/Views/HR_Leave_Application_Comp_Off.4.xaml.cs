using ZensaVikModel;
using ZensaVikService;
using ZensaVikModel.ViewModel;
using Syncfusion.SfCalendar.XForms;
using Syncfusion.SfComboBox.XForms;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.SfListView.XForms;
using Syncfusion.SfPicker.XForms;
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
