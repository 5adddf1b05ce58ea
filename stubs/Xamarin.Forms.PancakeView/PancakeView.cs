// Stand-in for Xamarin.Forms.PancakeView (the package is not served here): written from ZensaVik's callers;
// it hosts its Content as a ContentView does, keeps its corner, border and shadow settings, and renders nothing.
using System;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PancakeView));
        public static readonly BindableProperty BackgroundGradientAngleProperty = BindableProperty.Create(nameof(BackgroundGradientAngle), typeof(double), typeof(PancakeView));
        public static readonly BindableProperty BorderProperty = BindableProperty.Create(nameof(Border), typeof(Border), typeof(PancakeView));
        public static readonly BindableProperty ShadowProperty = BindableProperty.Create(nameof(Shadow), typeof(DropShadow), typeof(PancakeView));

        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public double BackgroundGradientAngle { get => (double)GetValue(BackgroundGradientAngleProperty); set => SetValue(BackgroundGradientAngleProperty, value); }
        public Border Border { get => (Border)GetValue(BorderProperty); set => SetValue(BorderProperty, value); }
        public DropShadow Shadow { get => (DropShadow)GetValue(ShadowProperty); set => SetValue(ShadowProperty, value); }
    }

    public class Border
    {
        public Color Color { get; set; }
        public double Thickness { get; set; }
    }

    public class BorderMarkup : IMarkupExtension<Border>
    {
        public Color Color { get; set; }
        public double Thickness { get; set; }

        public Border ProvideValue(IServiceProvider serviceProvider)
        {
            return new Border { Color = Color, Thickness = Thickness };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    public class DropShadow
    {
    }
}
