/*
 * Code-behind for a compiled XAML resource dictionary, kept from linker removal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class EntryStyles : ResourceDictionary
    {
        public EntryStyles()
        {
            // Loads the resources declared in the paired XAML.
            InitializeComponent();
        }
    }
}
