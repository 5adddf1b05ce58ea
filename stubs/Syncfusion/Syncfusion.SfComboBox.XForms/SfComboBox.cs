// Stand-in for Syncfusion's SfComboBox (the package is not served here): written from ZensaVik's callers, no rendering.
// SelectedItem, SelectedValue, SelectedIndex and Text are kept in step; SelectionChanged is posted to the main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    /// <summary>
    /// There is no text box or drop-down, so the selection changes only through these properties;
    /// Syncfusion's control also lets the user type, filter and pick from a list.
    /// </summary>
    public class SfComboBox : View
    {
        static BindableProperty P<T>(string name, T defaultValue = default(T), BindableProperty.BindingPropertyChangedDelegate changed = null)
        {
            return BindableProperty.Create(name, typeof(T), typeof(SfComboBox), defaultValue, propertyChanged: changed);
        }

        public static readonly BindableProperty DataSourceProperty = P<IEnumerable>(nameof(DataSource), changed: (b, o, n) => ((SfComboBox)b).OnItemsChanged());
        public static readonly BindableProperty ComboBoxSourceProperty = P<IEnumerable>(nameof(ComboBoxSource), changed: (b, o, n) => ((SfComboBox)b).OnItemsChanged());
        public static readonly BindableProperty DisplayMemberPathProperty = P<string>(nameof(DisplayMemberPath));
        public static readonly BindableProperty SelectedValuePathProperty = P<string>(nameof(SelectedValuePath));
        public static readonly BindableProperty SelectedItemProperty = P<object>(nameof(SelectedItem), changed: (b, o, n) => ((SfComboBox)b).OnSelectedItemChanged(n));
        public static readonly BindableProperty SelectedValueProperty = P<object>(nameof(SelectedValue), changed: (b, o, n) => ((SfComboBox)b).OnSelectedValueChanged(n));
        public static readonly BindableProperty SelectedIndexProperty = P(nameof(SelectedIndex), -1, (b, o, n) => ((SfComboBox)b).OnSelectedIndexChanged((int)n));
        public static readonly BindableProperty TextProperty = P<string>(nameof(Text));
        public static readonly BindableProperty ItemTemplateProperty = P<DataTemplate>(nameof(ItemTemplate));
        public static readonly BindableProperty WatermarkProperty = P<string>(nameof(Watermark));
        public static readonly BindableProperty WatermarkColorProperty = P<Color>(nameof(WatermarkColor));
        public static readonly BindableProperty TextColorProperty = P<Color>(nameof(TextColor));
        public static readonly BindableProperty DropDownBackgroundColorProperty = P<Color>(nameof(DropDownBackgroundColor));
        public static readonly BindableProperty StrokeProperty = P<Color>(nameof(Stroke));
        public static readonly BindableProperty FontFamilyProperty = P<string>(nameof(FontFamily));
        public static readonly BindableProperty FontSizeProperty = P<double>(nameof(FontSize));
        public static readonly BindableProperty TextSizeProperty = P<double>(nameof(TextSize));
        public static readonly BindableProperty ShowClearButtonProperty = P<bool>(nameof(ShowClearButton));

        public IEnumerable DataSource { get => (IEnumerable)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public IEnumerable ComboBoxSource { get => (IEnumerable)GetValue(ComboBoxSourceProperty); set => SetValue(ComboBoxSourceProperty, value); }
        public string DisplayMemberPath { get => (string)GetValue(DisplayMemberPathProperty); set => SetValue(DisplayMemberPathProperty, value); }
        public string SelectedValuePath { get => (string)GetValue(SelectedValuePathProperty); set => SetValue(SelectedValuePathProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public object SelectedValue { get => GetValue(SelectedValueProperty); set => SetValue(SelectedValueProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public string Watermark { get => (string)GetValue(WatermarkProperty); set => SetValue(WatermarkProperty, value); }
        public Color WatermarkColor { get => (Color)GetValue(WatermarkColorProperty); set => SetValue(WatermarkColorProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color DropDownBackgroundColor { get => (Color)GetValue(DropDownBackgroundColorProperty); set => SetValue(DropDownBackgroundColorProperty, value); }
        public Color Stroke { get => (Color)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public bool ShowClearButton { get => (bool)GetValue(ShowClearButtonProperty); set => SetValue(ShowClearButtonProperty, value); }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        object selected;
        bool updating;

        List<object> Items()
        {
            return (DataSource ?? ComboBoxSource)?.Cast<object>().ToList() ?? new List<object>();
        }

        string Display(object item)
        {
            return DisplayMemberPath == null ? item.ToString() : Convert.ToString(Member(item, DisplayMemberPath));
        }

        object Value(object item)
        {
            return SelectedValuePath == null ? item : Member(item, SelectedValuePath);
        }

        static object Member(object item, string path)
        {
            return item.GetType().GetProperty(path).GetValue(item);
        }

        // Equals, or the same text for plain values, since the app compares an int with a long?.
        object FindByValue(List<object> items, object value)
        {
            return value == null ? null : items.FirstOrDefault(x =>
            {
                var v = Value(x);
                return Equals(v, value) || (v is IConvertible && value is IConvertible
                    && Convert.ToString(v, CultureInfo.InvariantCulture) == Convert.ToString(value, CultureInfo.InvariantCulture));
            });
        }

        void OnItemsChanged()
        {
            var items = Items();
            Select(selected != null && items.Contains(selected) ? selected : FindByValue(items, SelectedValue), null);
        }

        void OnSelectedItemChanged(object item)
        {
            if (!updating)
            {
                var items = Items();
                Select(item == null || items.Contains(item) ? item : items.FirstOrDefault(x => Display(x) == item as string), null);
            }
        }

        void OnSelectedValueChanged(object value)
        {
            if (!updating)
            {
                Select(FindByValue(Items(), value), value);
            }
        }

        void OnSelectedIndexChanged(int index)
        {
            if (!updating)
            {
                var items = Items();
                Select(index >= 0 && index < items.Count ? items[index] : null, null);
            }
        }

        // A value with no matching item is kept, so that a later DataSource can resolve it.
        void Select(object item, object unmatchedValue)
        {
            var changed = !Equals(selected, item);
            selected = item;
            updating = true;
            SelectedItem = item;
            SelectedValue = item == null ? unmatchedValue : Value(item);
            SelectedIndex = Items().IndexOf(item);
            Text = item == null ? null : Display(item);
            updating = false;
            if (changed)
            {
                Device.BeginInvokeOnMainThread(() => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs()));
            }
        }
    }

    /// <summary>
    /// The args are empty here, while Syncfusion's carry the selected Value, so a handler of this
    /// stub has to read SelectedItem or SelectedValue from the sender.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
    }
}
