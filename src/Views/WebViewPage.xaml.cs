/*
 * Page that shows the URL passed to its constructor in its WebView, building the XAML components
 * before the source is set.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        public WebViewPage(string URL)
        {
            InitializeComponent();

            WebView.EvaluateJavaScriptAsync("document.body.innerHTML");
            WebView.Source = URL;
        }

    }
}
