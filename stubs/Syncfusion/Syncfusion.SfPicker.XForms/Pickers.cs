// Stand-in for Syncfusion's SfDatePicker and SfTimePicker (the package is not served here): written from ZensaVik's callers,
// no rendering. The host presses OK through PressOk, which sets the value before OkButtonClicked is raised.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Pickers
{
    public enum PickerMode
    {
        Dialog
    }

    public enum DateFormat
    {
        dd_MMM_yyyy,
        M_d_yyyy
    }

    public enum TimeFormat
    {
        HH_mm
    }

    public abstract class SfPickerBase : View
    {
        static BindableProperty P<T>(string name)
        {
            return BindableProperty.Create(name, typeof(T), typeof(SfPickerBase), default(T));
        }

        public static readonly BindableProperty IsOpenProperty = P<bool>(nameof(IsOpen));
        public static readonly BindableProperty PickerModeProperty = P<PickerMode>(nameof(PickerMode));
        public static readonly BindableProperty PickerWidthProperty = P<double>(nameof(PickerWidth));
        public static readonly BindableProperty PickerHeightProperty = P<double>(nameof(PickerHeight));
        public static readonly BindableProperty ShowFooterProperty = P<bool>(nameof(ShowFooter));
        public static readonly BindableProperty HeaderTextProperty = P<string>(nameof(HeaderText));
        public static readonly BindableProperty HeaderBackgroundColorProperty = P<Color>(nameof(HeaderBackgroundColor));
        public static readonly BindableProperty OKButtonBackgroundColorProperty = P<Color>(nameof(OKButtonBackgroundColor));
        public static readonly BindableProperty OkButtonBackgroundColorProperty = P<Color>(nameof(OkButtonBackgroundColor));
        public static readonly BindableProperty OKButtonTextColorProperty = P<Color>(nameof(OKButtonTextColor));
        public static readonly BindableProperty OkButtonTextColorProperty = P<Color>(nameof(OkButtonTextColor));
        public static readonly BindableProperty CancelButtonBackgroundColorProperty = P<Color>(nameof(CancelButtonBackgroundColor));
        public static readonly BindableProperty CancelButtonTextColorProperty = P<Color>(nameof(CancelButtonTextColor));
        public static readonly BindableProperty ColumnHeaderBackgroundColorProperty = P<Color>(nameof(ColumnHeaderBackgroundColor));
        public static readonly BindableProperty ColumnHeaderTextColorProperty = P<Color>(nameof(ColumnHeaderTextColor));
        public static readonly BindableProperty SelectedItemTextColorProperty = P<Color>(nameof(SelectedItemTextColor));
        public static readonly BindableProperty UnselectedItemTextColorProperty = P<Color>(nameof(UnselectedItemTextColor));
        public static readonly BindableProperty SelectedItemFontFamilyProperty = P<string>(nameof(SelectedItemFontFamily));
        public static readonly BindableProperty UnselectedItemFontFamilyProperty = P<string>(nameof(UnselectedItemFontFamily));
        public static readonly BindableProperty SelectedItemFontSizeProperty = P<double>(nameof(SelectedItemFontSize));
        public static readonly BindableProperty UnselectedItemFontSizeProperty = P<double>(nameof(UnselectedItemFontSize));

        /// <summary>
        /// Setting IsOpen to true shows nothing here, whereas Syncfusion's picker opens its dialog
        /// when it turns true; PressOk sets it back to false.
        /// </summary>
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public PickerMode PickerMode { get => (PickerMode)GetValue(PickerModeProperty); set => SetValue(PickerModeProperty, value); }
        public double PickerWidth { get => (double)GetValue(PickerWidthProperty); set => SetValue(PickerWidthProperty, value); }
        public double PickerHeight { get => (double)GetValue(PickerHeightProperty); set => SetValue(PickerHeightProperty, value); }
        public bool ShowFooter { get => (bool)GetValue(ShowFooterProperty); set => SetValue(ShowFooterProperty, value); }
        public string HeaderText { get => (string)GetValue(HeaderTextProperty); set => SetValue(HeaderTextProperty, value); }
        public Color HeaderBackgroundColor { get => (Color)GetValue(HeaderBackgroundColorProperty); set => SetValue(HeaderBackgroundColorProperty, value); }
        public Color OKButtonBackgroundColor { get => (Color)GetValue(OKButtonBackgroundColorProperty); set => SetValue(OKButtonBackgroundColorProperty, value); }
        public Color OkButtonBackgroundColor { get => (Color)GetValue(OkButtonBackgroundColorProperty); set => SetValue(OkButtonBackgroundColorProperty, value); }
        public Color OKButtonTextColor { get => (Color)GetValue(OKButtonTextColorProperty); set => SetValue(OKButtonTextColorProperty, value); }
        public Color OkButtonTextColor { get => (Color)GetValue(OkButtonTextColorProperty); set => SetValue(OkButtonTextColorProperty, value); }
        public Color CancelButtonBackgroundColor { get => (Color)GetValue(CancelButtonBackgroundColorProperty); set => SetValue(CancelButtonBackgroundColorProperty, value); }
        public Color CancelButtonTextColor { get => (Color)GetValue(CancelButtonTextColorProperty); set => SetValue(CancelButtonTextColorProperty, value); }
        public Color ColumnHeaderBackgroundColor { get => (Color)GetValue(ColumnHeaderBackgroundColorProperty); set => SetValue(ColumnHeaderBackgroundColorProperty, value); }
        public Color ColumnHeaderTextColor { get => (Color)GetValue(ColumnHeaderTextColorProperty); set => SetValue(ColumnHeaderTextColorProperty, value); }
        public Color SelectedItemTextColor { get => (Color)GetValue(SelectedItemTextColorProperty); set => SetValue(SelectedItemTextColorProperty, value); }
        public Color UnselectedItemTextColor { get => (Color)GetValue(UnselectedItemTextColorProperty); set => SetValue(UnselectedItemTextColorProperty, value); }
        public string SelectedItemFontFamily { get => (string)GetValue(SelectedItemFontFamilyProperty); set => SetValue(SelectedItemFontFamilyProperty, value); }
        public string UnselectedItemFontFamily { get => (string)GetValue(UnselectedItemFontFamilyProperty); set => SetValue(UnselectedItemFontFamilyProperty, value); }
        public double SelectedItemFontSize { get => (double)GetValue(SelectedItemFontSizeProperty); set => SetValue(SelectedItemFontSizeProperty, value); }
        public double UnselectedItemFontSize { get => (double)GetValue(UnselectedItemFontSizeProperty); set => SetValue(UnselectedItemFontSizeProperty, value); }
    }

    public class SfDatePicker : SfPickerBase
    {
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(SfDatePicker), defaultValueCreator: b => DateTime.Today);
        public static readonly BindableProperty FormatProperty = BindableProperty.Create(nameof(Format), typeof(DateFormat), typeof(SfDatePicker));

        public DateTime Date { get => (DateTime)GetValue(DateProperty); set => SetValue(DateProperty, value); }
        /// <summary>
        /// The format is stored but never applied, since nothing is displayed, whereas Syncfusion's
        /// date picker uses it to arrange and format its columns.
        /// </summary>
        public DateFormat Format { get => (DateFormat)GetValue(FormatProperty); set => SetValue(FormatProperty, value); }

        public event EventHandler<DateChangedEventArgs> OkButtonClicked;

        internal void PressOk(DateTime date)
        {
            Date = date;
            IsOpen = false;
            OkButtonClicked?.Invoke(this, new DateChangedEventArgs { NewValue = date });
        }
    }

    public class SfTimePicker : SfPickerBase
    {
        public static readonly BindableProperty TimeProperty = BindableProperty.Create(nameof(Time), typeof(TimeSpan), typeof(SfTimePicker));
        public static readonly BindableProperty FormatProperty = BindableProperty.Create(nameof(Format), typeof(TimeFormat), typeof(SfTimePicker));

        public TimeSpan Time { get => (TimeSpan)GetValue(TimeProperty); set => SetValue(TimeProperty, value); }
        /// <summary>
        /// As with the date picker, the time format is kept but nothing is formatted or displayed
        /// here.
        /// </summary>
        public TimeFormat Format { get => (TimeFormat)GetValue(FormatProperty); set => SetValue(FormatProperty, value); }

        public event EventHandler<TimeChangedEventArgs> OkButtonClicked;

        internal void PressOk(TimeSpan time)
        {
            Time = time;
            IsOpen = false;
            OkButtonClicked?.Invoke(this, new TimeChangedEventArgs { NewValue = time });
        }
    }

    public class DateChangedEventArgs : EventArgs
    {
        public object NewValue { get; internal set; }
    }

    public class TimeChangedEventArgs : EventArgs
    {
        public object NewValue { get; internal set; }
    }
}
