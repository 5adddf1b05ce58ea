using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    /// <summary>
    /// The item cards of FeesDashboard_Student, from its XAML files: the main fee
    /// (FeesDashboard_Student.StudentFeesTemplate.xaml), a main-fee receipt (.PaymentHistoryMainTemplate.xaml)
    /// and a misc-fee receipt (.PaymentHistoryMiscTemplate.xaml).
    /// LoadDataTemplate makes one card for each item; root is the page whose handlers the buttons call.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentFeesTemplate : ContentView
    {
        public FeesDashboard_Student root;

        public StudentFeesTemplate()
        {
            InitializeComponent();
        }

        public object LoadDataTemplate()
        {
            return new StudentFeesTemplate { root = root };
        }

        private void PayButtonRandom_Clicked(object sender, EventArgs e)
        {
            root.PayButtonRandom_Clicked(sender, e);
        }

        private void PayButton_Clicked(object sender, EventArgs e)
        {
            root.PayButton_Clicked(sender, e);
        }
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentHistoryMainTemplate : ContentView
    {
        public FeesDashboard_Student root;

        public PaymentHistoryMainTemplate()
        {
            InitializeComponent();
        }

        public object LoadDataTemplate()
        {
            return new PaymentHistoryMainTemplate { root = root };
        }
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentHistoryMiscTemplate : ContentView
    {
        public FeesDashboard_Student root;

        public PaymentHistoryMiscTemplate()
        {
            InitializeComponent();
        }

        public object LoadDataTemplate()
        {
            return new PaymentHistoryMiscTemplate { root = root };
        }
    }
}
