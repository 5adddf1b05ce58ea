// Stand-in for the Expander of Xamarin.Forms 4 (Xamarin.Forms 5 moved it to Xamarin.CommunityToolkit, not served
// here): written from StudentInfo_Parent.xaml, which names it in the default xmlns with a Header view and content.
// It hosts both as its children, so bindings flow to them; it does not expand or collapse and renders nothing.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Xamarin.Forms", AssemblyName = "Xamarin.Forms.Expander")]

namespace Xamarin.Forms
{
    [ContentProperty(nameof(Content))]
    public class Expander : Layout<View>
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander), propertyChanged: (b, o, n) => ((Expander)b).Host((View)o, (View)n, 0));
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(Expander), propertyChanged: (b, o, n) => ((Expander)b).Host((View)o, (View)n, -1));

        public View Header { get => (View)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        /// <summary>Puts the header first and the content last among the children.</summary>
        void Host(View old, View view, int index)
        {
            if (old != null)
                Children.Remove(old);
            if (view != null)
                Children.Insert(index < 0 ? Children.Count : index, view);
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
        }
    }
}
