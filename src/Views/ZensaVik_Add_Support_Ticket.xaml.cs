using Syncfusion.XForms.ComboBox;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZensaVik_Add_Support_Ticket : ContentPage
    {

        public ZensaVik_Add_Support_Ticket()
        {
            InitializeComponent();
        }
        async void File_TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                var filePicker = await FilePicker.PickAsync();
                // PickAsync returns null when the user cancels, and the label keeps its text.
                if (filePicker == null)
                {
                    return;
                }

                // Names over 30 characters become the first 16, then "....", then the last 10.
                // That makes 30 characters in all, so the end of the name stays visible.
                if (filePicker.FileName.Length > 30)
                {
                    string File_Name = filePicker.FileName.Substring(0, 16);
                    lblFile.Text = File_Name + "...." + filePicker.FileName.Substring((filePicker.FileName.Length - 10));
                }
                else
                {
                    lblFile.Text = filePicker.FileName;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
