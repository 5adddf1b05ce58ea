/*
 * Code-behind for a resource dictionary whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabelStyles : ResourceDictionary
    {
        public LabelStyles()
        {
            // Loads the entries declared in the paired XAML; without it the dictionary stays
            // empty.
            InitializeComponent();
        }
    }
}
