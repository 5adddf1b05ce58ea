/*
 * Builds the data template for a list of fee installments, where each item becomes a rounded card
 * showing the academic year and class, a dashed separator, the installment number with its amount,
 * and a "Pay now" button. Styles and colours are looked up first in the page's own resources, then
 * in the application's. The labels take their text from bindings on the item, so items must expose
 * Academic_Year_Caption, Class_Name, Installment_No and Installment_Applicable. Every card's
 * button is wired to the page's PayInstallment_Clicked handler.
 */
using ZensaVik.Models;
using Syncfusion.SfChart.XForms;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    public partial class FeesDashboard_Student : ContentPage
    {
        /// <summary>
        /// Page-level resources take precedence over application-level ones. The application
        /// dictionary is indexed without a check, so a key missing from both fails there instead of
        /// yielding default(T). A value of the wrong type fails at the cast.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }

        private DataTemplate CreateInstallmentTemplate()
        {
            // The factory runs each time the list creates an item view, so every card gets its own
            // controls and resource lookups.
            return new DataTemplate(() =>
            {
                var formattedText = new FormattedString();
                formattedText.Spans.Add(new Span { Text = "Year" });
                formattedText.Spans.Add(new Span { Text = " : " });
                var yearSpan = new Span();
                // The path resolves against the item assigned as the card's BindingContext.
                yearSpan.SetBinding(Span.TextProperty, "Academic_Year_Caption");
                formattedText.Spans.Add(yearSpan);

                var yearLabel = new Label
                {
                    FormattedText = formattedText,
                    Style = GetResource<Style>("TitleLabelStyle")
                };
                Grid.SetRow(yearLabel, 0);

                var classLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = GetResource<Color>("Gray-600"),
                    Style = GetResource<Style>("AllLabel")
                };
                classLabel.SetBinding(Label.TextProperty, "Class_Name");

                var headerStack = new StackLayout { Spacing = 0 };
                Grid.SetRow(headerStack, 0);
                headerStack.Children.Add(yearLabel);
                headerStack.Children.Add(classLabel);

                // The line runs from x 0 to 2000 units, so it covers any realistic card width. A
                // dash array of 1,4 with square caps at thickness 3 draws spaced dots.
                // TranslationY moves the line down by 8 without changing the layout.
                var dashedLine = new Line
                {
                    TranslationY = 8,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    StrokeDashArray = new DoubleCollection { 1, 4 },
                    X2 = 2000,
                    StrokeLineCap = PenLineCap.Square,
                    StrokeThickness = 3,
                    Stroke = new SolidColorBrush(Color.Silver)
                };

                var installmentNoLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Style = GetResource<Style>("AllLabel")
                };
                installmentNoLabel.SetBinding(Label.TextProperty, "Installment_No");

                var amountLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    FontSize = 20,
                    Style = GetResource<Style>("HeadingLabelStyle")
                };
                // The amount must be numeric for the format to apply. For example, 12500 shows as
                // "₹12,500.00" and 1234.5 as "₹1,234.50", with two decimals always shown and
                // thousands grouped.
                amountLabel.SetBinding(Label.TextProperty, new Binding("Installment_Applicable", stringFormat: "₹{0:#,0.#0}"));

                var installmentStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 15, 0, 0)
                };
                installmentStack.Children.Add(installmentNoLabel);
                installmentStack.Children.Add(amountLabel);

                var detailStack = new StackLayout
                {
                    Margin = new Thickness(0, 15, 0, 0),
                    Spacing = 10
                };
                Grid.SetRow(detailStack, 1);
                detailStack.Children.Add(dashedLine);
                detailStack.Children.Add(installmentStack);

                var payButton = new Button
                {
                    Text = "Pay now",
                    BackgroundColor = Color.SeaGreen,
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.Bold,
                    HeightRequest = 60,
                    WidthRequest = 150,
                    Margin = new Thickness(0, 35, 0, 0),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.End,
                    CornerRadius = 5,
                    Padding = new Thickness(10)
                };
                Grid.SetRow(payButton, 2);
                // The button inherits the item as its BindingContext, so the shared handler can
                // tell from the sender which installment was tapped.
                payButton.Clicked += PayInstallment_Clicked;

                var cardGrid = new Grid();
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The first two rows size to their content, while the button's row is fixed at 75.
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(75) });
                cardGrid.Children.Add(headerStack);
                cardGrid.Children.Add(detailStack);
                cardGrid.Children.Add(payButton);

                // The card is fixed at 210 high, with a 20-unit margin separating it from
                // neighbouring items.
                var card = new Frame
                {
                    HasShadow = false,
                    Margin = new Thickness(20),
                    HeightRequest = 210,
                    CornerRadius = 20,
                    Content = cardGrid
                };
                Grid.SetRow(card, 0);

                // A single auto-height row wraps the card so that the template's root is a Grid.
                var rootGrid = new Grid { RowSpacing = 0 };
                rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                rootGrid.Children.Add(card);

                return rootGrid;
            });
        }
    }
}
