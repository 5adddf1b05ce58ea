/*
 * Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Trust_Dashboard_HR_EmpAttendance : ContentPage
    {
        public Trust_Dashboard_HR_EmpAttendance()
        {
            // Loads the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
