/*
 * Page code-behind that loads the given address into a web view when constructed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentWebView : ContentPage
    {
        public PaymentWebView(String URL)
        {
            InitializeComponent();
            // The string converts implicitly to a URL-based web view source, after
            // InitializeComponent creates the control.
            PaymentWV.Source =URL;
        }
    }
}
