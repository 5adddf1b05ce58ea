/*
 * Builds the leave-balance card shown for each item of the leave-type carousel, entirely in code
 * rather than XAML. Each card stacks the item's Leave_Type title, a rounded frame with three
 * figures (Assigned, Balance, Availed) split by thin vertical dividers, and a round "+" button.
 * The figures and the button's visibility come from bindings on the carousel item, and each
 * button's Clicked event goes to AddButton_Clicked.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    public partial class Attendance_Employee_Leave : ContentPage
    {
        public Attendance_Employee_Leave()
        {
            // Must run before the template is set, because the template's factory reads this
            // page's Resources for BalancedLeavesConverter.
            InitializeComponent();
			// The factory runs once per card, so each card gets its own controls and its own
			// Clicked subscription.
			this.Carousel_Leave_Type_Info.ItemTemplate = new DataTemplate(() =>
			{
				Grid grid = new Grid();
				// Columns 0, 2 and 4 size to the figures, while columns 1 and 3 are one unit wide
				// and hold the divider BoxViews.
				grid.ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = new GridLength(5, GridUnitType.Auto) }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Absolute) }, new ColumnDefinition { Width = new GridLength(5, GridUnitType.Auto) }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Absolute) }, new ColumnDefinition { Width = new GridLength(5, GridUnitType.Auto) } };
				grid.ColumnSpacing = 30;
				grid.HorizontalOptions = LayoutOptions.Center;
				Frame frame = new Frame();
				frame.HasShadow = false;
				frame.Margin = new Thickness(0, 0, 0, -2);
				// The large bottom padding leaves room for the "+" button, which is pulled up over
				// the frame's lower edge.
				frame.Padding = new Thickness(20, 20, 20, 35);
				frame.CornerRadius = 10;
				StackLayout stackLayout = new StackLayout();
				stackLayout.SetValue(Grid.ColumnProperty, 0);
				stackLayout.VerticalOptions = LayoutOptions.End;
				Label leaveTypeLabel = new Label();
				leaveTypeLabel.SetBinding(Label.TextProperty, new Binding("Leave_Type"));
				leaveTypeLabel.SetDynamicResource(Label.TextColorProperty, "Gray-600");
				leaveTypeLabel.Margin = new Thickness(0, 10, 0, 0);
				leaveTypeLabel.Style = (Style)Application.Current.Resources["TitleLabelStyle"];

				Label assignedLabel = new Label();
				// The format always shows one decimal, so 3 appears as "3.0" and 7.5 as "7.5".
				assignedLabel.SetBinding(Label.TextProperty, new Binding("Assigned", stringFormat: "{0:0.0}"));
				assignedLabel.FontSize = 20;
				assignedLabel.TextColor = Color.FromRgb(255, 161, 0);
				assignedLabel.Style = (Style)Application.Current.Resources["TitleLabelStyle"];

				Label assignedTxtLabel = new Label();
				assignedTxtLabel.Text = "Assigned";
				assignedTxtLabel.HorizontalOptions = LayoutOptions.Center;
				assignedTxtLabel.Style = (Style)Application.Current.Resources["AllLabel"];
				stackLayout.Children.Add(assignedLabel);
				stackLayout.Children.Add(assignedTxtLabel);
				grid.Children.Add(stackLayout);
				BoxView boxView = new BoxView();
				boxView.SetValue(Grid.ColumnProperty, 1);
				boxView.SetDynamicResource(BackgroundColorProperty, "Gray-400");
				grid.Children.Add(boxView);
				StackLayout stackLayout2 = new StackLayout();
				stackLayout2.SetValue(Grid.ColumnProperty, 2);
				stackLayout2.VerticalOptions = LayoutOptions.End;
				Label balanceLabel = new Label();
				balanceLabel.StyleId = "lblBalanced";
				// The Balance figure is the largest of the three (size 30 against 20) and is
				// green, the same colour as the "+" button.
				balanceLabel.SetBinding(Label.TextProperty, new Binding("Balanced", stringFormat: "{0:0.0}"));
				balanceLabel.AnchorY = -50;
				balanceLabel.FontSize = 30;
				balanceLabel.TextColor = Color.FromRgb(70, 191, 67);
				balanceLabel.Style = (Style)Application.Current.Resources["TitleLabelStyle"];

				Label balanceTxtLabel = new Label();
				balanceTxtLabel.Text = "Balance";
				balanceTxtLabel.HorizontalOptions = LayoutOptions.Center;
				balanceTxtLabel.Style = (Style)Application.Current.Resources["AllLabel"];
				stackLayout2.Children.Add(balanceLabel);
				stackLayout2.Children.Add(balanceTxtLabel);
				grid.Children.Add(stackLayout2);
				BoxView boxView2 = new BoxView();
				boxView2.SetValue(Grid.ColumnProperty, 3);
				boxView2.SetDynamicResource(BackgroundColorProperty, "Gray-400");
				grid.Children.Add(boxView2);
				StackLayout stackLayout3 = new StackLayout();
				stackLayout3.SetValue(Grid.ColumnProperty, 4);
				stackLayout3.VerticalOptions = LayoutOptions.End;

				Label availedLabel = new Label();
				availedLabel.StyleId = "lblAvailed";
				availedLabel.SetBinding(Label.TextProperty, new Binding("Taken", stringFormat: "{0:0.0}"));
				availedLabel.FontSize = 20;
				availedLabel.SetDynamicResource(Label.TextColorProperty, "Red");
				availedLabel.Style = (Style)Application.Current.Resources["TitleLabelStyle"];

				Label availedTxtLabel = new Label();
				availedTxtLabel.Text = "Availed";
				availedTxtLabel.HorizontalOptions = LayoutOptions.Center;
				availedTxtLabel.Style = (Style)Application.Current.Resources["AllLabel"];
				stackLayout3.Children.Add(availedLabel);
				stackLayout3.Children.Add(availedTxtLabel);
				grid.Children.Add(stackLayout3);
				frame.Content = grid;
				// Order of adding sets the vertical order: title above the frame, then the button
				// below it.
				StackLayout stackLayout5 = new StackLayout();
				stackLayout5.Children.Add(leaveTypeLabel);
				stackLayout5.Children.Add(frame);
				Button button = new Button();
				button.StyleId = "AddButton";
				// Shifts the button up by 28 so it overlaps the frame's bottom edge and sits
				// inside its 35-unit padding.
				button.TranslationY = -28;
				button.TranslationX = 8;
				button.Text = "+";
				button.FontSize = 25;
				button.BackgroundColor = Color.FromRgb(70, 191, 67);
				button.TextColor = Color.White;
				button.HeightRequest = 40;
				button.WidthRequest = 40;
				// A corner radius of half the 40-unit size makes the button a circle.
				button.CornerRadius = 20;
				button.HorizontalOptions = LayoutOptions.Center;
				button.Padding = new Thickness(0);
				// The converter decides from the item's Balanced value whether the button shows;
				// if the key is missing from this page's resources, the dictionary lookup throws
				// when a card is built.
				button.SetBinding(VisualElement.IsVisibleProperty, new Binding("Balanced", converter: (IValueConverter)Resources["BalancedLeavesConverter"]));
				button.VerticalOptions = LayoutOptions.End;
				// Binding to "." makes the whole carousel item the button's CommandParameter, so
				// AddButton_Clicked can read which leave type was tapped from the sending button.
				button.SetBinding(Button.CommandParameterProperty, new Binding("."));
				button.Clicked += new EventHandler(AddButton_Clicked);
				stackLayout5.Children.Add(button);
				return stackLayout5;
			});
        }
    }
}
