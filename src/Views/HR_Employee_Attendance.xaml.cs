using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    public partial class HR_Employee_Attendance : ContentPage
    {
        private DataTemplate CreateInstituteItemTemplate()
        {
            // The factory runs once per displayed item, so each institution gets its own layout
            // and label instances.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout { Orientation = StackOrientation.Horizontal };
                var instituteName = new Label();
                // Binding is by property name string, so renaming Inst_FullName breaks the
                // displayed text silently.
                instituteName.SetBinding(Label.TextProperty, "Inst_FullName");
                layout.Children.Add(instituteName);
                return layout;
            });
        }
    }
}
