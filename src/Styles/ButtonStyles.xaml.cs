/*
 * Code-behind whose constructor loads the compiled XAML; Preserve keeps the linker from stripping
 * its members.
 */
namespace ZensaVik.Styles
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class ButtonStyles

    {
        public ButtonStyles()
        {
            // Builds the contents declared in XAML.
            InitializeComponent();
        }

    }
}
