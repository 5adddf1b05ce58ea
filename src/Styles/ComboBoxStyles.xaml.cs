/*
 * Resource dictionary whose styles come from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComboBoxStyles : ResourceDictionary
    {
        public ComboBoxStyles()
        {
            // Loads the styles declared in XAML; without this call the dictionary stays empty.
            this.InitializeComponent();
        }
    }
}
