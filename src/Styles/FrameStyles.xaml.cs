namespace ZensaVik.Styles
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class FrameStyles : global::Xamarin.Forms.ResourceDictionary
    {
        /// <summary>
        /// Loads the XAML styles, including FrameStyle; without it the dictionary stays empty.
        /// </summary>
        public FrameStyles() => InitializeComponent();
    }
}
