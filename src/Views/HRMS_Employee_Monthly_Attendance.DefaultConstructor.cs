/*
 * Parameterless page constructor whose only work is loading the page's XAML-declared layout.
 */
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    public partial class HRMS_Employee_Monthly_Attendance : ContentPage
    {
        public HRMS_Employee_Monthly_Attendance()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
