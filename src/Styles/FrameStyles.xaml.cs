/*
 * Code-behind for a resource dictionary whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FrameStyles : ResourceDictionary
    {
        /// <summary>
        /// InitializeComponent fills the dictionary from its XAML; without it the dictionary stays
        /// empty.
        /// </summary>
        public FrameStyles() => InitializeComponent();
    }
}
