/*
 * Code-behind for a XAML-compiled resource dictionary whose members are all kept from linker
 * removal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile), Preserve(AllMembers = true)]
    public partial class PickerStyles : ResourceDictionary
    {
        public PickerStyles()
        {
            // Loads the resources declared in the paired XAML; the dictionary is empty until this
            // runs.
            InitializeComponent();
        }
    }
}
