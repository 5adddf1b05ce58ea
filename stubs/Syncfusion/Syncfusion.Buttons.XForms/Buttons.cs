// Stand-in for Syncfusion's SfButton, SfRadioGroup and SfRadioButton (the package is not served here):
// written from ZensaVik's callers, no rendering. The group keeps one radio checked and posts CheckedChanged to the main thread.
using System;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public enum ImageAlignment
    {
        Start
    }

    public class SfButton : Button
    {
        static BindableProperty P<T>(string name)
        {
            return BindableProperty.Create(name, typeof(T), typeof(SfButton), default(T));
        }

        public static readonly BindableProperty HorizontalTextAlignmentProperty = P<TextAlignment>(nameof(HorizontalTextAlignment));
        public static readonly BindableProperty VerticalTextAlignmentProperty = P<TextAlignment>(nameof(VerticalTextAlignment));
        public static readonly BindableProperty ImageAlignmentProperty = P<ImageAlignment>(nameof(ImageAlignment));
        public static readonly BindableProperty ImageWidthProperty = P<double>(nameof(ImageWidth));
        public static readonly BindableProperty ShowIconProperty = P<bool>(nameof(ShowIcon));

        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
        public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }
        public ImageAlignment ImageAlignment { get => (ImageAlignment)GetValue(ImageAlignmentProperty); set => SetValue(ImageAlignmentProperty, value); }
        public double ImageWidth { get => (double)GetValue(ImageWidthProperty); set => SetValue(ImageWidthProperty, value); }
        public bool ShowIcon { get => (bool)GetValue(ShowIconProperty); set => SetValue(ShowIconProperty, value); }
    }

    public class SfRadioGroup : StackLayout
    {
        public SfRadioButton CheckedItem { get; private set; }

        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            if (child is SfRadioButton radio && radio.IsChecked)
            {
                OnChecked(radio);
            }
        }

        internal void OnChecked(SfRadioButton radio)
        {
            foreach (var other in Children.OfType<SfRadioButton>().Where(r => r != radio))
            {
                other.IsChecked = false;
            }
            CheckedItem = radio;
            Device.BeginInvokeOnMainThread(() => CheckedChanged?.Invoke(this, new CheckedChangedEventArgs { CurrentItem = radio }));
        }
    }

    /// <summary>
    /// In this stub the radio button is a bare View that only holds its property values, so nothing
    /// on screen shows it, unlike Syncfusion's, which draws a radio circle with its text.
    /// </summary>
    public class SfRadioButton : View
    {
        static BindableProperty P<T>(string name, BindableProperty.BindingPropertyChangedDelegate changed = null)
        {
            return BindableProperty.Create(name, typeof(T), typeof(SfRadioButton), default(T), propertyChanged: changed);
        }

        public static readonly BindableProperty TextProperty = P<string>(nameof(Text));
        public static readonly BindableProperty IsCheckedProperty = P<bool>(nameof(IsChecked), (b, o, n) =>
        {
            if ((bool)n && b is SfRadioButton radio && radio.Parent is SfRadioGroup group)
            {
                group.OnChecked(radio);
            }
        });
        public static readonly BindableProperty CheckedColorProperty = P<Color>(nameof(CheckedColor));
        public static readonly BindableProperty UncheckedColorProperty = P<Color>(nameof(UncheckedColor));
        public static readonly BindableProperty TextColorProperty = P<Color>(nameof(TextColor));
        public static readonly BindableProperty FontFamilyProperty = P<string>(nameof(FontFamily));
        public static readonly BindableProperty FontSizeProperty = P<double>(nameof(FontSize));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public Color CheckedColor { get => (Color)GetValue(CheckedColorProperty); set => SetValue(CheckedColorProperty, value); }
        public Color UncheckedColor { get => (Color)GetValue(UncheckedColorProperty); set => SetValue(UncheckedColorProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
    }

    public class CheckedChangedEventArgs : EventArgs
    {
        public SfRadioButton CurrentItem { get; internal set; }
    }
}
