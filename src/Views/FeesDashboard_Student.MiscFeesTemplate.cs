/*
 * Builds the item template for a miscellaneous-fee card and resolves the styles and colours it
 * needs by key. Each card is a frame that holds a three-row grid: the fee title and class name,
 * then a dotted separator above an amount row, then a "Pay now" button. The labels bind to the
 * item's Fees_Title_Name, Class_Name and Amount. The button's Clicked event goes to
 * Pay_Misc_Fees_Button_Clicked. Every style or colour lookup goes through GetResource, which
 * searches the page's resources before the application's.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using ZensaVik.Models;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    public partial class FeesDashboard_Student : ContentPage
    {
        private DataTemplate CreateMiscFeesTemplate()
        {
            // The factory runs once for each realised item, so each card gets its own controls and
            // its own Clicked subscription. Its bindings resolve against that item's
            // BindingContext.
            return new DataTemplate(() =>
            {
                var titleLabel = new Label
                {
                    Style = (Style)GetResource("TitleLabelStyle")
                };
                titleLabel.SetBinding(Label.TextProperty, "Fees_Title_Name");
                Grid.SetRow(titleLabel, 0);

                var classLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = (Color)GetResource("Gray-600"),
                    Style = (Style)GetResource("AllLabel")
                };
                classLabel.SetBinding(Label.TextProperty, "Class_Name");

                var titleStack = new StackLayout
                {
                    Spacing = 0
                };
                Grid.SetRow(titleStack, 0);
                titleStack.Children.Add(titleLabel);
                titleStack.Children.Add(classLabel);

                // The dash pattern is in multiples of the stroke thickness: 1×3 drawn, then 4×3
                // gap. X2 = 2000 runs the line from x 0 to 2000 so it spans any card width.
                // TranslationY moves it 8 units down after layout, without changing the space it
                // takes.
                var separator = new Xamarin.Forms.Shapes.Line
                {
                    TranslationY = 8,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    StrokeDashArray = new DoubleCollection { 1, 4 },
                    X2 = 2000,
                    StrokeLineCap = Xamarin.Forms.Shapes.PenLineCap.Square,
                    StrokeThickness = 3,
                    Stroke = new SolidColorBrush(Color.Silver)
                };

                var amountCaption = new Label
                {
                    Text = "Amount",
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Style = (Style)GetResource("AllLabel")
                };

                var amountLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    FontSize = 20,
                    Style = (Style)GetResource("HeadingLabelStyle")
                };
                // The format forces two decimals with group separators. For example, 12345.5 shows
                // as "₹12,345.50" and 0.5 as "₹0.50". A null Amount shows TargetNullValue "₹0.0",
                // which has one decimal instead.
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "₹{0:#,0.#0}") { TargetNullValue = "₹0.0" });

                var amountStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 15, 0, 0)
                };
                amountStack.Children.Add(amountCaption);
                amountStack.Children.Add(amountLabel);

                var detailStack = new StackLayout
                {
                    Margin = new Thickness(0, 15, 0, 0),
                    Spacing = 10
                };
                Grid.SetRow(detailStack, 1);
                detailStack.Children.Add(separator);
                detailStack.Children.Add(amountStack);

                var payButton = new Button
                {
                    StyleId = "Pay_Misc_Fees_Button",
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
                // Every card attaches the same page-level handler. The sender is this button, and
                // its BindingContext is the card's item.
                payButton.Clicked += Pay_Misc_Fees_Button_Clicked;

                // Title and details size to their content, while the button row stays a fixed 75
                // units tall.
                var cardGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(75) }
                    }
                };
                cardGrid.Children.Add(titleStack);
                cardGrid.Children.Add(detailStack);
                cardGrid.Children.Add(payButton);

                // HeightRequest fixes the card at 210 units whatever the content measures.
                var card = new Frame
                {
                    HasShadow = false,
                    Margin = new Thickness(20),
                    HeightRequest = 210,
                    CornerRadius = 20f,
                    Content = cardGrid
                };
                Grid.SetRow(card, 0);

                var rootGrid = new Grid
                {
                    RowSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                rootGrid.Children.Add(card);

                return rootGrid;
            });
        }

        /// <summary>
        /// Returns the raw resource, and callers cast it straight to Style or Color. A key whose
        /// value has a different type throws InvalidCastException at the cast.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            // When the page has no match, this falls back to the application dictionary. Its
            // indexer throws KeyNotFoundException if the key is missing there too.
            return Application.Current.Resources[key];
        }
    }
}
