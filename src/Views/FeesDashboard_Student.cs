using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FeesDashboard_Student : ContentPage
	{
	}
}
