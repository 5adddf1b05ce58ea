using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZensaVik.Views;

namespace ZensaVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Address of the school server; every call to it is built from this.
        /// </summary>
        public static string ApiUrl { get; set; } = "https://its.zensavik.example/";

        public App()
        {
            InitializeComponent();
            MainPage = new NavigationPage(new LogIn());
        }
    }
}
