// Stand-in for Syncfusion's SfTextInputLayout, SfBorder and OnPlatformOrientationThickness (the package is not served here):
// written from ZensaVik's callers, no rendering. The two hosts are ContentViews, so their child is really parented.
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syncfusion.XForms.TextInputLayout
{
    public enum ContainerType
    {
        Filled,
        Outlined
    }

    /// <summary>
    /// Every property here is only stored: nothing reads the hint, container type, colours, stroke,
    /// char count, password toggle or padding, so none of them changes what is shown, whereas
    /// Syncfusion's layout draws the floating hint, the filled or outlined container and the
    /// assistive labels from them.
    /// </summary>
    public class SfTextInputLayout : ContentView
    {
        static BindableProperty P<T>(string name)
        {
            return BindableProperty.Create(name, typeof(T), typeof(SfTextInputLayout), default(T));
        }

        public static readonly BindableProperty HintProperty = P<string>(nameof(Hint));
        public static readonly BindableProperty ContainerTypeProperty = P<ContainerType>(nameof(ContainerType));
        public static readonly BindableProperty UnfocusedColorProperty = P<Color>(nameof(UnfocusedColor));
        public static readonly BindableProperty FocusedColorProperty = P<Color>(nameof(FocusedColor));
        public static readonly BindableProperty ContainerBackgroundColorProperty = P<Color>(nameof(ContainerBackgroundColor));
        public static readonly BindableProperty ErrorColorProperty = P<Color>(nameof(ErrorColor));
        public static readonly BindableProperty OutlineCornerRadiusProperty = P<double>(nameof(OutlineCornerRadius));
        public static readonly BindableProperty FocusedStrokeWidthProperty = P<double>(nameof(FocusedStrokeWidth));
        public static readonly BindableProperty ReserveSpaceForAssistiveLabelsProperty = P<bool>(nameof(ReserveSpaceForAssistiveLabels));
        public static readonly BindableProperty ShowCharCountProperty = P<bool>(nameof(ShowCharCount));
        public static readonly BindableProperty EnablePasswordVisibilityToggleProperty = P<bool>(nameof(EnablePasswordVisibilityToggle));
        public static readonly BindableProperty InputViewPaddingProperty = P<Thickness>(nameof(InputViewPadding));

        public string Hint { get => (string)GetValue(HintProperty); set => SetValue(HintProperty, value); }
        public ContainerType ContainerType { get => (ContainerType)GetValue(ContainerTypeProperty); set => SetValue(ContainerTypeProperty, value); }
        public Color UnfocusedColor { get => (Color)GetValue(UnfocusedColorProperty); set => SetValue(UnfocusedColorProperty, value); }
        public Color FocusedColor { get => (Color)GetValue(FocusedColorProperty); set => SetValue(FocusedColorProperty, value); }
        public Color ContainerBackgroundColor { get => (Color)GetValue(ContainerBackgroundColorProperty); set => SetValue(ContainerBackgroundColorProperty, value); }
        public Color ErrorColor { get => (Color)GetValue(ErrorColorProperty); set => SetValue(ErrorColorProperty, value); }
        public double OutlineCornerRadius { get => (double)GetValue(OutlineCornerRadiusProperty); set => SetValue(OutlineCornerRadiusProperty, value); }
        public double FocusedStrokeWidth { get => (double)GetValue(FocusedStrokeWidthProperty); set => SetValue(FocusedStrokeWidthProperty, value); }
        public bool ReserveSpaceForAssistiveLabels { get => (bool)GetValue(ReserveSpaceForAssistiveLabelsProperty); set => SetValue(ReserveSpaceForAssistiveLabelsProperty, value); }
        public bool ShowCharCount { get => (bool)GetValue(ShowCharCountProperty); set => SetValue(ShowCharCountProperty, value); }
        public bool EnablePasswordVisibilityToggle { get => (bool)GetValue(EnablePasswordVisibilityToggleProperty); set => SetValue(EnablePasswordVisibilityToggleProperty, value); }
        public Thickness InputViewPadding { get => (Thickness)GetValue(InputViewPaddingProperty); set => SetValue(InputViewPaddingProperty, value); }
    }
}

namespace Syncfusion.XForms.Border
{
    /// <summary>
    /// BorderColor and CornerRadius are only stored, so the content is neither outlined nor clipped
    /// to rounded corners as Syncfusion's border does.
    /// </summary>
    public class SfBorder : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfBorder), default(Color));
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(SfBorder), default(CornerRadius));

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }
}

namespace Syncfusion.XForms.Core
{
    // The host is a phone in portrait, so the value is PhonePortrait.
    public class OnPlatformOrientationThickness : BindableObject, IMarkupExtension<Thickness>
    {
        static BindableProperty P(string name)
        {
            return BindableProperty.Create(name, typeof(Thickness), typeof(OnPlatformOrientationThickness), default(Thickness));
        }

        public static readonly BindableProperty PhonePortraitProperty = P(nameof(PhonePortrait));
        public static readonly BindableProperty PhoneLandscapeProperty = P(nameof(PhoneLandscape));
        public static readonly BindableProperty TabletPortraitProperty = P(nameof(TabletPortrait));
        public static readonly BindableProperty TabletLandscapeProperty = P(nameof(TabletLandscape));

        public Thickness PhonePortrait { get => (Thickness)GetValue(PhonePortraitProperty); set => SetValue(PhonePortraitProperty, value); }
        public Thickness PhoneLandscape { get => (Thickness)GetValue(PhoneLandscapeProperty); set => SetValue(PhoneLandscapeProperty, value); }
        public Thickness TabletPortrait { get => (Thickness)GetValue(TabletPortraitProperty); set => SetValue(TabletPortraitProperty, value); }
        public Thickness TabletLandscape { get => (Thickness)GetValue(TabletLandscapeProperty); set => SetValue(TabletLandscapeProperty, value); }

        public Thickness ProvideValue(IServiceProvider serviceProvider)
        {
            // Idiom and orientation are never read, so a tablet or a rotated phone still gets
            // PhonePortrait, whereas Syncfusion's extension picks among the four values by device
            // idiom and orientation.
            return PhonePortrait;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
