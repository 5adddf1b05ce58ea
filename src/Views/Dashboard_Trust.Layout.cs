/*
 * Builds the trust dashboard page entirely in code: it registers named styles in the page's
 * Resources, then stacks a date picker, a framed summary of eight bound value labels and a
 * two-by-two grid of tappable tiles inside a ScrollView. The summary rows come from
 * CreateValueLabel, CreateSummaryRow and CreateSeparator, and the tiles come from CreateTile,
 * which reads the registered styles by key. The value labels and the tile kept in fields are held
 * so that the date-selection and tap handlers can reach them.
 */
using System;
using Xamarin.Forms;
using Syncfusion.SfChart.XForms;
using System.Collections.ObjectModel;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using ZensaVik.Models;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using Syncfusion.ListView.XForms;

namespace ZensaVik.Views
{
    public partial class Dashboard_Trust : ContentPage
    {
        private DatePicker Date;
        private Label Header_01;
        private Label Fees_Collection_Main_Date;
        private Label Fees_Collection_Misc_Date;
        private Label Fees_Collection_Open_Date;
        private Label Fees_Collection_OA_Date;
        private Label Fees_Collection_Trasnport_Date;
        private Label Fees_Collection_Hostel_Date;
        private Label OA_Form_Sold_Date;
        private Label OA_Registrations_Date;
        private Frame InstituteWiseSummary;

        public Dashboard_Trust()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                // If building the layout throws, the page keeps whatever content was set so far
                // and the exception message is shown in an alert.
                DisplayAlert("Error", e.Message, "Ok");
            }
        }

        /// <summary>
        /// Styles are added to Resources before any tile is built, because CreateTile looks them up
        /// by key and an absent key throws.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Dashboard";

            var titleStyle = new Style(typeof(Label));
            titleStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#6AB0D1") });
            titleStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20d });
            titleStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            titleStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "Cambria" });
            titleStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            Resources.Add("TitleoftheScreen", titleStyle);

            var allLabelsStyle = new Style(typeof(Label));
            allLabelsStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            allLabelsStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 15d });
            allLabelsStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            Resources.Add("AllLabels", allLabelsStyle);

            var headingStyle = new Style(typeof(Label));
            headingStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#6AB0D1") });
            headingStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 15d });
            headingStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            Resources.Add("Heading_1", headingStyle);

            var labelsStyle = new Style(typeof(Label));
            labelsStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            labelsStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "Cambria" });
            labelsStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 15d });
            labelsStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            labelsStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            labelsStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 10) });
            Resources.Add("Labels", labelsStyle);

            var framesStyle = new Style(typeof(Frame));
            framesStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
            framesStyle.Setters.Add(new Setter { Property = Frame.CornerRadiusProperty, Value = 5f });
            framesStyle.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = Color.FromHex("#F0F0F0") });
            framesStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(0, 27, 0, 0) });
            Resources.Add("Frames", framesStyle);

            var bottomLineStyle = new Style(typeof(BoxView));
            bottomLineStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 25d });
            bottomLineStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            bottomLineStyle.Setters.Add(new Setter { Property = BoxView.CornerRadiusProperty, Value = new CornerRadius(10) });
            bottomLineStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            Resources.Add("BottomLine", bottomLineStyle);

            var iconsStyle = new Style(typeof(Image));
            iconsStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            iconsStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            iconsStyle.Setters.Add(new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFill });
            Resources.Add("Icons", iconsStyle);

            var mainStack = new StackLayout { Padding = new Thickness(10, 10, 10, 0) };

            Date = new DatePicker { StyleId = "Date" };
            Date.DateSelected += Date_DateSelected;
            mainStack.Children.Add(Date);

            var summaryFrame = new Frame
            {
                Margin = new Thickness(10, 5, 10, 0),
                BackgroundColor = Color.White,
                BorderColor = Color.FromHex("#F0F0F0"),
                HasShadow = true
            };
            var summaryGrid = new Grid();
            var summaryStack = new StackLayout();

            var headerGrid = new Grid { Margin = new Thickness(0, 0, 0, 10) };
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
            var headerIcon = new Image { Source = "Fees.png", Aspect = Aspect.AspectFit, HorizontalOptions = LayoutOptions.Start };
            Grid.SetColumn(headerIcon, 0);
            headerGrid.Children.Add(headerIcon);
            Header_01 = new Label
            {
                StyleId = "Header_01",
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                FontAttributes = FontAttributes.Bold
            };
            Header_01.SetBinding(Label.TextProperty, new Binding("."));
            Grid.SetColumn(Header_01, 1);
            headerGrid.Children.Add(Header_01);
            summaryStack.Children.Add(headerGrid);

            Fees_Collection_Main_Date = CreateValueLabel("Fees_Collection_Main_Date");
            summaryStack.Children.Add(CreateSummaryRow(1, "Main Fees Collection", Fees_Collection_Main_Date));
            summaryStack.Children.Add(CreateSeparator());

            Fees_Collection_Misc_Date = CreateValueLabel("Fees_Collection_Misc_Date");
            summaryStack.Children.Add(CreateSummaryRow(3, "Misc. Fees Collection", Fees_Collection_Misc_Date));
            summaryStack.Children.Add(CreateSeparator());

            Fees_Collection_Open_Date = CreateValueLabel("Fees_Collection_Open_Date");
            summaryStack.Children.Add(CreateSummaryRow(5, "Open Fees Collection", Fees_Collection_Open_Date));
            summaryStack.Children.Add(CreateSeparator());

            Fees_Collection_OA_Date = CreateValueLabel("Fees_Collection_OA_Date");
            summaryStack.Children.Add(CreateSummaryRow(7, "Admission Form Fees", Fees_Collection_OA_Date));
            summaryStack.Children.Add(CreateSeparator());

            Fees_Collection_Trasnport_Date = CreateValueLabel("Fees_Collection_Trasnport_Date");
            summaryStack.Children.Add(CreateSummaryRow(9, "Transport", Fees_Collection_Trasnport_Date));
            summaryStack.Children.Add(CreateSeparator());

            Fees_Collection_Hostel_Date = CreateValueLabel("Fees_Collection_Hostel_Date");
            summaryStack.Children.Add(CreateSummaryRow(11, "Hostel", Fees_Collection_Hostel_Date));
            summaryStack.Children.Add(CreateSeparator());

            OA_Form_Sold_Date = CreateValueLabel("OA_Form_Sold_Date");
            summaryStack.Children.Add(CreateSummaryRow(13, "No. of Forms Sold", OA_Form_Sold_Date));
            summaryStack.Children.Add(CreateSeparator());

            OA_Registrations_Date = CreateValueLabel("OA_Registrations_Date");
            summaryStack.Children.Add(CreateSummaryRow(15, "No. of Registrations", OA_Registrations_Date));

            summaryGrid.Children.Add(summaryStack);
            summaryFrame.Content = summaryGrid;
            mainStack.Children.Add(summaryFrame);

            mainStack.Children.Add(new Label
            {
                Text = "Go To Details",
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FontAttributes = FontAttributes.Bold
            });

            var tilesGrid = new Grid();
            tilesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(130) });
            tilesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(130) });
            tilesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            tilesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });

            InstituteWiseSummary = CreateTile(0, 0, new Thickness(10, 10, 5, 5), Get_InstituteWiseSummary, "InstInfo.png", "Institute Wise", Color.FromHex("#D17D54"));
            InstituteWiseSummary.StyleId = "InstituteWiseSummary";
            tilesGrid.Children.Add(InstituteWiseSummary);
            tilesGrid.Children.Add(CreateTile(0, 1, new Thickness(5, 10, 10, 5), Get_Daily_Transactions, "Dashboard.png", "Transactions", Color.FromHex("#2E88A3")));
            tilesGrid.Children.Add(CreateTile(1, 0, new Thickness(10, 5, 5, 5), Get_AYWiseSummary, "TimeTable.png", "Academic Year Wise", Color.Black));
            tilesGrid.Children.Add(CreateTile(1, 1, new Thickness(10, 5, 5, 5), Get_FA_Statistics, "Fees.png", "Income and Expenses", Color.Black));

            mainStack.Children.Add(tilesGrid);

            Content = new ScrollView { Content = mainStack };
        }

        private Label CreateValueLabel(string name)
        {
            var label = new Label
            {
                StyleId = name,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // Path "." binds Text to the label's own BindingContext, so assigning a value to
            // BindingContext displays that value.
            label.SetBinding(Label.TextProperty, new Binding("."));
            Grid.SetColumn(label, 1);
            return label;
        }

        /// <summary>
        /// The caption goes in column 0; the value label was already placed in column 1 by
        /// CreateValueLabel.
        /// </summary>
        private Grid CreateSummaryRow(int row, string caption, Label valueLabel)
        {
            var grid = new Grid();
            Grid.SetRow(grid, row);
            var captionLabel = new Label
            {
                Text = caption,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(captionLabel, 0);
            grid.Children.Add(captionLabel);
            grid.Children.Add(valueLabel);
            return grid;
        }

        private BoxView CreateSeparator()
        {
            return new BoxView
            {
                BackgroundColor = Color.FromHex("#A8ADA9"),
                Opacity = 0.8,
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }

        /// <summary>
        /// Row and column place the tile in the two-by-two tiles grid, and the Frames, Icons,
        /// Labels and BottomLine styles must already be in Resources.
        /// </summary>
        private Frame CreateTile(int row, int column, Thickness margin, EventHandler tapped, string icon, string caption, Color lineColor)
        {
            var frame = new Frame { Margin = margin, Style = (Style)Resources["Frames"] };
            Grid.SetRow(frame, row);
            Grid.SetColumn(frame, column);

            // A single tap raises the given handler with the frame as sender; it opens the tile's page.
            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tap.Tapped += tapped;
            frame.GestureRecognizers.Add(tap);

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4) });

            var image = new Image { Source = icon, Style = (Style)Resources["Icons"] };
            Grid.SetRow(image, 0);
            grid.Children.Add(image);

            var label = new Label { Text = caption, Style = (Style)Resources["Labels"] };
            Grid.SetRow(label, 1);
            grid.Children.Add(label);

            // The line color set here is what visually tells the tiles apart, since each tile
            // shares the same BottomLine style.
            var line = new BoxView { Style = (Style)Resources["BottomLine"], BackgroundColor = lineColor };
            Grid.SetRow(line, 2);
            grid.Children.Add(line);

            frame.Content = grid;
            return frame;
        }
    }
}
