// Stand-in for Syncfusion's SfTabView (the package is not served here): written from ZensaVik's callers;
// it has no tab switching and renders nothing: every item's header, then its content, is a child of the tab view, in item order.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    public class SfTabView : Layout<View>
    {
        public SfTabView()
        {
            Items.CollectionChanged += (sender, e) =>
            {
                foreach (SfTabItem item in e.NewItems)
                {
                    item.PropertyChanged += (s, a) =>
                    {
                        if (a.PropertyName == nameof(SfTabItem.HeaderContent) || a.PropertyName == nameof(SfTabItem.Content))
                        {
                            PlaceItems();
                        }
                    };
                }
                PlaceItems();
            };
        }

        public ObservableCollection<SfTabItem> Items { get; } = new ObservableCollection<SfTabItem>();
        /// <summary>
        /// These two settings are stored but never read, whereas Syncfusion's tab view uses them to
        /// size the header strip and draw the selection indicator.
        /// </summary>
        public int VisibleHeaderCount { get; set; }
        public SelectionIndicatorSettings SelectionIndicatorSettings { get; set; }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
        }

        void PlaceItems()
        {
            Children.Clear();
            foreach (SfTabItem item in Items)
            {
                foreach (View view in new[] { item.HeaderContent, item.Content })
                {
                    if (view != null)
                    {
                        Children.Add(view);
                    }
                }
            }
        }
    }

    public class SfTabItem : BindableObject
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SfTabItem));
        public static readonly BindableProperty HeaderContentProperty = BindableProperty.Create(nameof(HeaderContent), typeof(View), typeof(SfTabItem));
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfTabItem));

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public View HeaderContent { get => (View)GetValue(HeaderContentProperty); set => SetValue(HeaderContentProperty, value); }
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    public class SelectionIndicatorSettings
    {
        public Color Color { get; set; }
        public double StrokeThickness { get; set; }
        public int AnimationDuration { get; set; }
        public SelectionIndicatorPosition Position { get; set; }
    }

    public enum SelectionIndicatorPosition
    {
        Bottom,
        Fill
    }
}
