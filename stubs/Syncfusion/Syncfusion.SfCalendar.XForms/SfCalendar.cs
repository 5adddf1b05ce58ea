// Stand-in for Syncfusion's SfCalendar (the package is not served here): written from ZensaVik's callers;
// it keeps the events it is given and renders nothing.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.SfCalendar.XForms
{
    /// <summary>
    /// DataSource and the view settings are only stored: no month grid, event indicators or inline
    /// event list are drawn and no selection events exist, unlike Syncfusion's calendar.
    /// </summary>
    public class SfCalendar : View
    {
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(CalendarEventCollection), typeof(SfCalendar));
        public static readonly BindableProperty ViewModeProperty = BindableProperty.Create(nameof(ViewMode), typeof(ViewMode), typeof(SfCalendar));
        public static readonly BindableProperty ShowInlineEventsProperty = BindableProperty.Create(nameof(ShowInlineEvents), typeof(bool), typeof(SfCalendar));
        public static readonly BindableProperty InlineViewModeProperty = BindableProperty.Create(nameof(InlineViewMode), typeof(InlineViewMode), typeof(SfCalendar));
        public static readonly BindableProperty MaximumEventIndicatorCountProperty = BindableProperty.Create(nameof(MaximumEventIndicatorCount), typeof(int), typeof(SfCalendar));

        public CalendarEventCollection DataSource { get => (CalendarEventCollection)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public ViewMode ViewMode { get => (ViewMode)GetValue(ViewModeProperty); set => SetValue(ViewModeProperty, value); }
        public bool ShowInlineEvents { get => (bool)GetValue(ShowInlineEventsProperty); set => SetValue(ShowInlineEventsProperty, value); }
        public InlineViewMode InlineViewMode { get => (InlineViewMode)GetValue(InlineViewModeProperty); set => SetValue(InlineViewModeProperty, value); }
        public int MaximumEventIndicatorCount { get => (int)GetValue(MaximumEventIndicatorCountProperty); set => SetValue(MaximumEventIndicatorCountProperty, value); }
    }

    public class CalendarEventCollection : List<CalendarInlineEvent>
    {
    }

    public class CalendarInlineEvent
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Subject { get; set; }
        public Color Color { get; set; }
    }

    public enum ViewMode
    {
        MonthView
    }

    public enum InlineViewMode
    {
        Inline
    }
}
