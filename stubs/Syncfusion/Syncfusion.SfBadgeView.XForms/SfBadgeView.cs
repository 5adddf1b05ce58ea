// Stand-in for Syncfusion's SfBadgeView (the package is not served here): written from ZensaVik's callers;
// it hosts its Content as a ContentView does, keeps the badge text and settings, and renders nothing.
using Xamarin.Forms;

namespace Syncfusion.XForms.BadgeView
{
    /// <summary>
    /// BadgeText and BadgeSettings are only stored: no badge is drawn over Content, and offset,
    /// font size, type and the Scale animation have no effect, unlike Syncfusion's view.
    /// </summary>
    public class SfBadgeView : ContentView
    {
        public static readonly BindableProperty BadgeTextProperty = BindableProperty.Create(nameof(BadgeText), typeof(string), typeof(SfBadgeView));
        public static readonly BindableProperty BadgeSettingsProperty = BindableProperty.Create(nameof(BadgeSettings), typeof(BadgeSetting), typeof(SfBadgeView));

        public string BadgeText { get => (string)GetValue(BadgeTextProperty); set => SetValue(BadgeTextProperty, value); }
        public BadgeSetting BadgeSettings { get => (BadgeSetting)GetValue(BadgeSettingsProperty); set => SetValue(BadgeSettingsProperty, value); }
    }

    public class BadgeSetting : BindableObject
    {
        public static readonly BindableProperty BadgeTypeProperty = BindableProperty.Create(nameof(BadgeType), typeof(BadgeType), typeof(BadgeSetting));
        public static readonly BindableProperty BadgeAnimationProperty = BindableProperty.Create(nameof(BadgeAnimation), typeof(BadgeAnimation), typeof(BadgeSetting));
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(BadgeSetting));
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(Point), typeof(BadgeSetting));

        public BadgeType BadgeType { get => (BadgeType)GetValue(BadgeTypeProperty); set => SetValue(BadgeTypeProperty, value); }
        public BadgeAnimation BadgeAnimation { get => (BadgeAnimation)GetValue(BadgeAnimationProperty); set => SetValue(BadgeAnimationProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public Point Offset { get => (Point)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
    }

    public enum BadgeType
    {
        None,
        Light,
        Secondary,
        Info
    }

    public enum BadgeAnimation
    {
        None,
        Scale
    }
}
