/*
 * Code-behind for a resource dictionary compiled from XAML, with all members kept by the linker.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Styles
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextInputLayoutStyles : ResourceDictionary
    {
        public TextInputLayoutStyles()
        {
            // Loads the resources declared in the paired XAML; without this call the dictionary
            // stays empty.
            InitializeComponent();
        }
    }
}
