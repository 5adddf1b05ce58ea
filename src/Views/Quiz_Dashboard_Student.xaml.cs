/*
 * Xamarin.Forms page with no logic of its own; its constructor only loads the XAML-compiled
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Quiz_Dashboard_Student : ContentPage
    {
        public Quiz_Dashboard_Student()
        {
            InitializeComponent();
        }
    }
}
