// Stand-in for Xamarin.Forms.PancakeView (the package is not served here): written from ZensaVik's callers;
// it hosts its Content as a ContentView does, keeps its corner and border settings, and renders nothing.
using System;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PancakeView));
        public static readonly BindableProperty BorderProperty = BindableProperty.Create(nameof(Border), typeof(Border), typeof(PancakeView));

        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Border Border { get => (Border)GetValue(BorderProperty); set => SetValue(BorderProperty, value); }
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
}
