// Stand-in for Syncfusion's SfChart (the package is not served here): written from ZensaVik's callers;
// it keeps what it is given and renders nothing. The chart hands its BindingContext to its title, series, axes and legend.
using System.Collections;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    [ContentProperty("Series")]
    public class SfChart : View
    {
        public static readonly BindableProperty PrimaryAxisProperty = BindableProperty.Create(nameof(PrimaryAxis), typeof(ChartAxis), typeof(SfChart), propertyChanged: Forward);
        public static readonly BindableProperty SecondaryAxisProperty = BindableProperty.Create(nameof(SecondaryAxis), typeof(ChartAxis), typeof(SfChart), propertyChanged: Forward);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(ChartTitle), typeof(SfChart), propertyChanged: Forward);
        public static readonly BindableProperty LegendProperty = BindableProperty.Create(nameof(Legend), typeof(ChartLegend), typeof(SfChart), propertyChanged: Forward);

        public SfChart()
        {
            Series.CollectionChanged += (sender, e) =>
            {
                foreach (ChartSeries series in e.NewItems)
                {
                    SetInheritedBindingContext(series, BindingContext);
                }
            };
        }

        public ObservableCollection<ChartSeries> Series { get; } = new ObservableCollection<ChartSeries>();
        public ChartAxis PrimaryAxis { get => (ChartAxis)GetValue(PrimaryAxisProperty); set => SetValue(PrimaryAxisProperty, value); }
        public ChartAxis SecondaryAxis { get => (ChartAxis)GetValue(SecondaryAxisProperty); set => SetValue(SecondaryAxisProperty, value); }
        public ChartTitle Title { get => (ChartTitle)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ChartLegend Legend { get => (ChartLegend)GetValue(LegendProperty); set => SetValue(LegendProperty, value); }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (BindableObject part in new BindableObject[] { Title, PrimaryAxis, SecondaryAxis, Legend })
            {
                if (part != null)
                {
                    SetInheritedBindingContext(part, BindingContext);
                }
            }
            foreach (ChartSeries series in Series)
            {
                SetInheritedBindingContext(series, BindingContext);
            }
        }

        static void Forward(BindableObject chart, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                SetInheritedBindingContext((BindableObject)newValue, chart.BindingContext);
            }
        }
    }

    public abstract class ChartSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries));
        public static readonly BindableProperty XBindingPathProperty = BindableProperty.Create(nameof(XBindingPath), typeof(string), typeof(ChartSeries));
        public static readonly BindableProperty YBindingPathProperty = BindableProperty.Create(nameof(YBindingPath), typeof(string), typeof(ChartSeries));
        public static readonly BindableProperty IsVisibleOnLegendProperty = BindableProperty.Create(nameof(IsVisibleOnLegend), typeof(bool), typeof(ChartSeries));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string XBindingPath { get => (string)GetValue(XBindingPathProperty); set => SetValue(XBindingPathProperty, value); }
        public string YBindingPath { get => (string)GetValue(YBindingPathProperty); set => SetValue(YBindingPathProperty, value); }
        public bool IsVisibleOnLegend { get => (bool)GetValue(IsVisibleOnLegendProperty); set => SetValue(IsVisibleOnLegendProperty, value); }
    }

    public class ColumnSeries : ChartSeries
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(ColumnSeries));
        public static readonly BindableProperty EnableAnimationProperty = BindableProperty.Create(nameof(EnableAnimation), typeof(bool), typeof(ColumnSeries));
        public static readonly BindableProperty EnableTooltipProperty = BindableProperty.Create(nameof(EnableTooltip), typeof(bool), typeof(ColumnSeries));
        public static readonly BindableProperty LegendIconProperty = BindableProperty.Create(nameof(LegendIcon), typeof(ChartLegendIcon), typeof(ColumnSeries));
        public static readonly BindableProperty ShowTrackballInfoProperty = BindableProperty.Create(nameof(ShowTrackballInfo), typeof(bool), typeof(ColumnSeries));
        public static readonly BindableProperty TooltipTemplateProperty = BindableProperty.Create(nameof(TooltipTemplate), typeof(DataTemplate), typeof(ColumnSeries));
        public static readonly BindableProperty ColorModelProperty = BindableProperty.Create(nameof(ColorModel), typeof(ChartColorModel), typeof(ColumnSeries));

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public bool EnableAnimation { get => (bool)GetValue(EnableAnimationProperty); set => SetValue(EnableAnimationProperty, value); }
        public bool EnableTooltip { get => (bool)GetValue(EnableTooltipProperty); set => SetValue(EnableTooltipProperty, value); }
        public ChartLegendIcon LegendIcon { get => (ChartLegendIcon)GetValue(LegendIconProperty); set => SetValue(LegendIconProperty, value); }
        public bool ShowTrackballInfo { get => (bool)GetValue(ShowTrackballInfoProperty); set => SetValue(ShowTrackballInfoProperty, value); }
        public DataTemplate TooltipTemplate { get => (DataTemplate)GetValue(TooltipTemplateProperty); set => SetValue(TooltipTemplateProperty, value); }
        public ChartColorModel ColorModel { get => (ChartColorModel)GetValue(ColorModelProperty); set => SetValue(ColorModelProperty, value); }
    }

    public class PieSeries : ChartSeries
    {
        public static readonly BindableProperty CircularCoefficientProperty = BindableProperty.Create(nameof(CircularCoefficient), typeof(double), typeof(PieSeries));
        public static readonly BindableProperty ConnectorLineTypeProperty = BindableProperty.Create(nameof(ConnectorLineType), typeof(ConnectorLineType), typeof(PieSeries));
        public static readonly BindableProperty DataMarkerPositionProperty = BindableProperty.Create(nameof(DataMarkerPosition), typeof(DataMarkerPosition), typeof(PieSeries));
        public static readonly BindableProperty EnableSmartLabelsProperty = BindableProperty.Create(nameof(EnableSmartLabels), typeof(bool), typeof(PieSeries));
        public static readonly BindableProperty DataMarkerProperty = BindableProperty.Create(nameof(DataMarker), typeof(ChartDataMarker), typeof(PieSeries));

        public double CircularCoefficient { get => (double)GetValue(CircularCoefficientProperty); set => SetValue(CircularCoefficientProperty, value); }
        public ConnectorLineType ConnectorLineType { get => (ConnectorLineType)GetValue(ConnectorLineTypeProperty); set => SetValue(ConnectorLineTypeProperty, value); }
        public DataMarkerPosition DataMarkerPosition { get => (DataMarkerPosition)GetValue(DataMarkerPositionProperty); set => SetValue(DataMarkerPositionProperty, value); }
        public bool EnableSmartLabels { get => (bool)GetValue(EnableSmartLabelsProperty); set => SetValue(EnableSmartLabelsProperty, value); }
        public ChartDataMarker DataMarker { get => (ChartDataMarker)GetValue(DataMarkerProperty); set => SetValue(DataMarkerProperty, value); }
    }

    public class DoughnutSeries : ChartSeries
    {
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(DoughnutSeries));
        public static readonly BindableProperty DoughnutCoefficientProperty = BindableProperty.Create(nameof(DoughnutCoefficient), typeof(double), typeof(DoughnutSeries));
        public static readonly BindableProperty AnimationDurationProperty = BindableProperty.Create(nameof(AnimationDuration), typeof(double), typeof(DoughnutSeries));
        public static readonly BindableProperty CenterViewProperty = BindableProperty.Create(nameof(CenterView), typeof(View), typeof(DoughnutSeries));

        public double StrokeWidth { get => (double)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }
        public double DoughnutCoefficient { get => (double)GetValue(DoughnutCoefficientProperty); set => SetValue(DoughnutCoefficientProperty, value); }
        public double AnimationDuration { get => (double)GetValue(AnimationDurationProperty); set => SetValue(AnimationDurationProperty, value); }
        public View CenterView { get => (View)GetValue(CenterViewProperty); set => SetValue(CenterViewProperty, value); }
    }

    public abstract class ChartAxis : BindableObject
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(ChartAxisTitle), typeof(ChartAxis));

        public ChartAxisTitle Title { get => (ChartAxisTitle)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    }

    public class CategoryAxis : ChartAxis
    {
        public static readonly BindableProperty LabelsIntersectActionProperty = BindableProperty.Create(nameof(LabelsIntersectAction), typeof(LabelsIntersectAction), typeof(CategoryAxis));

        public LabelsIntersectAction LabelsIntersectAction { get => (LabelsIntersectAction)GetValue(LabelsIntersectActionProperty); set => SetValue(LabelsIntersectActionProperty, value); }
    }

    public class NumericalAxis : ChartAxis
    {
    }

    public class ChartAxisTitle : BindableObject
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ChartAxisTitle));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }

    public class ChartTitle : BindableObject
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ChartTitle));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ChartTitle));
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(ChartTitle));
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ChartTitle));
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(ChartTitle));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
    }

    public class ChartLegend : BindableObject
    {
        public static readonly BindableProperty DockPositionProperty = BindableProperty.Create(nameof(DockPosition), typeof(DockPosition), typeof(ChartLegend));
        public static readonly BindableProperty OffsetXProperty = BindableProperty.Create(nameof(OffsetX), typeof(double), typeof(ChartLegend));
        public static readonly BindableProperty OffsetYProperty = BindableProperty.Create(nameof(OffsetY), typeof(double), typeof(ChartLegend));
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(ChartLegend));

        public DockPosition DockPosition { get => (DockPosition)GetValue(DockPositionProperty); set => SetValue(DockPositionProperty, value); }
        public double OffsetX { get => (double)GetValue(OffsetXProperty); set => SetValue(OffsetXProperty, value); }
        public double OffsetY { get => (double)GetValue(OffsetYProperty); set => SetValue(OffsetYProperty, value); }
        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
    }

    public class ChartDataMarker : BindableObject
    {
        public static readonly BindableProperty ShowLabelProperty = BindableProperty.Create(nameof(ShowLabel), typeof(bool), typeof(ChartDataMarker));
        public static readonly BindableProperty LabelContentProperty = BindableProperty.Create(nameof(LabelContent), typeof(LabelContent), typeof(ChartDataMarker));

        public bool ShowLabel { get => (bool)GetValue(ShowLabelProperty); set => SetValue(ShowLabelProperty, value); }
        public LabelContent LabelContent { get => (LabelContent)GetValue(LabelContentProperty); set => SetValue(LabelContentProperty, value); }
    }

    public class ChartColorModel : BindableObject
    {
        public static readonly BindableProperty PaletteProperty = BindableProperty.Create(nameof(Palette), typeof(ChartColorPalette), typeof(ChartColorModel));

        public ChartColorPalette Palette { get => (ChartColorPalette)GetValue(PaletteProperty); set => SetValue(PaletteProperty, value); }
        public Collection<ChartGradientColor> CustomGradientColors { get; } = new Collection<ChartGradientColor>();
    }

    public class ChartGradientColor : BindableObject
    {
        public static readonly BindableProperty StartPointProperty = BindableProperty.Create(nameof(StartPoint), typeof(Point), typeof(ChartGradientColor));
        public static readonly BindableProperty EndPointProperty = BindableProperty.Create(nameof(EndPoint), typeof(Point), typeof(ChartGradientColor));

        public Point StartPoint { get => (Point)GetValue(StartPointProperty); set => SetValue(StartPointProperty, value); }
        public Point EndPoint { get => (Point)GetValue(EndPointProperty); set => SetValue(EndPointProperty, value); }
        public Collection<ChartGradientStop> GradientStops { get; } = new Collection<ChartGradientStop>();
    }

    public class ChartGradientStop : BindableObject
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(ChartGradientStop));
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(double), typeof(ChartGradientStop));

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double Offset { get => (double)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
    }

    public class ChartColorCollection : Collection<Color>
    {
    }

    public class ChartDataPoint
    {
        public ChartDataPoint(object xValue, double yValue)
        {
            XValue = xValue;
            YValue = yValue;
        }

        public object XValue { get; }
        public double YValue { get; }
    }

    public enum ChartLegendIcon
    {
        SeriesType
    }

    public enum ConnectorLineType
    {
        StraightLine
    }

    public enum DataMarkerPosition
    {
        OutsideExtended
    }

    public enum LabelsIntersectAction
    {
        Hide
    }

    /// <summary>
    /// Only Top exists here, while Syncfusion's DockPosition also has Bottom, Left and Right; the
    /// other enums in this file are cut down to one or two members in the same way.
    /// </summary>
    public enum DockPosition
    {
        Top
    }

    public enum LabelContent
    {
        YValue
    }

    /// <summary>
    /// Custom is the first member here, so an unset Palette reads Custom, whereas Syncfusion's
    /// default palette is Metro, which this enum lacks.
    /// </summary>
    public enum ChartColorPalette
    {
        Custom,
        Natural
    }
}
