// Stand-in for Syncfusion's SfListView (the package is not served here): written from ZensaVik's callers, no rendering.
// Rows are real children (one template content per item that passes the filter) so the host can walk them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.ListView.XForms
{
    public enum AutoFitMode
    {
        Height,
        DynamicHeight
    }

    public enum TouchGesture
    {
        Tap
    }

    public class SfListView : Layout<View>
    {
        static BindableProperty P<T>(string name, BindableProperty.BindingPropertyChangedDelegate changed = null)
        {
            return BindableProperty.Create(name, typeof(T), typeof(SfListView), default(T), propertyChanged: changed);
        }

        public static readonly BindableProperty ItemsSourceProperty = P<IEnumerable>(nameof(ItemsSource), (b, o, n) => ((SfListView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty ItemTemplateProperty = P<DataTemplate>(nameof(ItemTemplate), (b, o, n) => ((SfListView)b).Rebuild());
        public static readonly BindableProperty HeaderTemplateProperty = P<DataTemplate>(nameof(HeaderTemplate));
        public static readonly BindableProperty LeftSwipeTemplateProperty = P<DataTemplate>(nameof(LeftSwipeTemplate));
        public static readonly BindableProperty RightSwipeTemplateProperty = P<DataTemplate>(nameof(RightSwipeTemplate));
        public static readonly BindableProperty LayoutManagerProperty = P<GridLayout>(nameof(LayoutManager));
        public static readonly BindableProperty TapCommandParameterProperty = P<object>(nameof(TapCommandParameter));
        public static readonly BindableProperty AutoFitModeProperty = P<AutoFitMode>(nameof(AutoFitMode));
        public static readonly BindableProperty SelectionModeProperty = P<SelectionMode>(nameof(SelectionMode));
        public static readonly BindableProperty SelectionGestureProperty = P<TouchGesture>(nameof(SelectionGesture));
        public static readonly BindableProperty SelectionBackgroundColorProperty = P<Color>(nameof(SelectionBackgroundColor));
        public static readonly BindableProperty IsScrollBarVisibleProperty = P<bool>(nameof(IsScrollBarVisible));
        public static readonly BindableProperty IsScrollingEnabledProperty = P<bool>(nameof(IsScrollingEnabled));
        public static readonly BindableProperty IsStickyHeaderProperty = P<bool>(nameof(IsStickyHeader));
        public static readonly BindableProperty AllowSwipingProperty = P<bool>(nameof(AllowSwiping));
        public static readonly BindableProperty ItemSizeProperty = P<double>(nameof(ItemSize));
        public static readonly BindableProperty ItemSpacingProperty = P<Thickness>(nameof(ItemSpacing));
        public static readonly BindableProperty SwipeOffsetProperty = P<double>(nameof(SwipeOffset));
        public static readonly BindableProperty SwipeThresholdProperty = P<double>(nameof(SwipeThreshold));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public DataTemplate LeftSwipeTemplate { get => (DataTemplate)GetValue(LeftSwipeTemplateProperty); set => SetValue(LeftSwipeTemplateProperty, value); }
        public DataTemplate RightSwipeTemplate { get => (DataTemplate)GetValue(RightSwipeTemplateProperty); set => SetValue(RightSwipeTemplateProperty, value); }
        public GridLayout LayoutManager { get => (GridLayout)GetValue(LayoutManagerProperty); set => SetValue(LayoutManagerProperty, value); }
        public object TapCommandParameter { get => GetValue(TapCommandParameterProperty); set => SetValue(TapCommandParameterProperty, value); }
        public AutoFitMode AutoFitMode { get => (AutoFitMode)GetValue(AutoFitModeProperty); set => SetValue(AutoFitModeProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public TouchGesture SelectionGesture { get => (TouchGesture)GetValue(SelectionGestureProperty); set => SetValue(SelectionGestureProperty, value); }
        public Color SelectionBackgroundColor { get => (Color)GetValue(SelectionBackgroundColorProperty); set => SetValue(SelectionBackgroundColorProperty, value); }
        public bool IsScrollBarVisible { get => (bool)GetValue(IsScrollBarVisibleProperty); set => SetValue(IsScrollBarVisibleProperty, value); }
        public bool IsScrollingEnabled { get => (bool)GetValue(IsScrollingEnabledProperty); set => SetValue(IsScrollingEnabledProperty, value); }
        public bool IsStickyHeader { get => (bool)GetValue(IsStickyHeaderProperty); set => SetValue(IsStickyHeaderProperty, value); }
        public bool AllowSwiping { get => (bool)GetValue(AllowSwipingProperty); set => SetValue(AllowSwipingProperty, value); }
        public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public Thickness ItemSpacing { get => (Thickness)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        public double SwipeOffset { get => (double)GetValue(SwipeOffsetProperty); set => SetValue(SwipeOffsetProperty, value); }
        public double SwipeThreshold { get => (double)GetValue(SwipeThresholdProperty); set => SetValue(SwipeThresholdProperty, value); }

        public global::Syncfusion.DataSource.DataSource DataSource { get; private set; }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<SwipeStartedEventArgs> SwipeStarted;
        public event EventHandler<SwipingEventArgs> Swiping;
        public event EventHandler<SwipeEndedEventArgs> SwipeEnded;

        readonly List<View> openSwipeViews = new List<View>();

        /// <summary>
        /// The animated flag is ignored and the open swipe views are only detached from the list,
        /// whereas Syncfusion's list view slides the swiped row back, animating it when the flag is
        /// true.
        /// </summary>
        public void ResetSwipe(bool animated)
        {
            foreach (var view in openSwipeViews)
            {
                view.Parent = null;
            }
            openSwipeViews.Clear();
        }

        /// <summary>
        /// Only the event is raised here: no item is selected, and SelectionMode, SelectionGesture
        /// and SelectionBackgroundColor are never read, whereas Syncfusion's list view can select
        /// and highlight the tapped row.
        /// </summary>
        internal void RaiseItemTapped(object item)
        {
            ItemTapped?.Invoke(this, new ItemTappedEventArgs { ItemData = item });
        }

        internal IList<View> Swipe(object item)
        {
            var started = new SwipeStartedEventArgs { ItemData = item };
            SwipeStarted?.Invoke(this, started);
            if (started.Cancel)
            {
                return new List<View>();
            }
            ResetSwipe(false);
            foreach (var template in new[] { LeftSwipeTemplate, RightSwipeTemplate })
            {
                if (template != null)
                {
                    var view = CreateView(template, item);
                    view.Parent = this;
                    openSwipeViews.Add(view);
                }
            }
            // Swiping is raised once with no gesture, and both argument objects are empty, whereas
            // Syncfusion's list view raises Swiping repeatedly while the finger moves and gives
            // the swiped item's data to its handlers.
            Swiping?.Invoke(this, new SwipingEventArgs());
            SwipeEnded?.Invoke(this, new SwipeEndedEventArgs());
            return new List<View>(openSwipeViews);
        }

        /// <summary>
        /// Rows get no size or position here, whereas Syncfusion's list view arranges them from
        /// ItemSize, ItemSpacing, AutoFitMode and LayoutManager.
        /// </summary>
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
        }

        void OnItemsSourceChanged(INotifyCollectionChanged oldSource, INotifyCollectionChanged newSource)
        {
            if (oldSource != null)
            {
                oldSource.CollectionChanged -= OnCollectionChanged;
            }
            if (newSource != null)
            {
                newSource.CollectionChanged += OnCollectionChanged;
            }
            DataSource = new global::Syncfusion.DataSource.DataSource(Rebuild);
            Rebuild();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        /// <summary>
        /// Each rebuild creates a row for every item that passes the filter, and any collection
        /// change clears and recreates all of them, whereas Syncfusion's list view virtualizes rows
        /// and updates only those that changed.
        /// </summary>
        void Rebuild()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }
            foreach (var item in ItemsSource)
            {
                if (DataSource.Filter == null || DataSource.Filter(item))
                {
                    Children.Add(CreateView(ItemTemplate, item));
                }
            }
        }

        View CreateView(DataTemplate template, object item)
        {
            var content = template.SelectDataTemplate(item, this).CreateContent();
            var view = content as View ?? ((ViewCell)content).View;
            view.BindingContext = item;
            return view;
        }
    }

    public class GridLayout : BindableObject
    {
        public static readonly BindableProperty SpanCountProperty = BindableProperty.Create(nameof(SpanCount), typeof(int), typeof(GridLayout));

        public int SpanCount { get => (int)GetValue(SpanCountProperty); set => SetValue(SpanCountProperty, value); }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public object ItemData { get; internal set; }
    }

    public class SwipeStartedEventArgs : EventArgs
    {
        public object ItemData { get; internal set; }
        public bool Cancel { get; set; }
    }

    public class SwipingEventArgs : EventArgs
    {
    }

    public class SwipeEndedEventArgs : EventArgs
    {
    }
}

namespace Syncfusion.DataSource
{
    public class DataSource
    {
        readonly Action refresh;

        internal DataSource(Action refresh)
        {
            this.refresh = refresh;
        }

        public Predicate<object> Filter { get; set; }

        public void RefreshFilter()
        {
            refresh();
        }
    }
}
