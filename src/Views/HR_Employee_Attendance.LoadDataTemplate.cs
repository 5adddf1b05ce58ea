/*
 * Builds the view tree for one employee attendance row, with a round profile photo on the left and
 * name, code badge, time range, status and a separator line on the right. Every value comes from
 * bindings to properties on the row's binding context, so each call creates a fresh tree that can
 * be reused for any item with those property names. Style keys are looked up in the application's
 * resources, which must contain "HeadLabel" and "AllLabel" or the lookup fails.
 */
using System;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;

namespace ZensaVik.Views
{
	public partial class HR_Employee_Attendance : ContentPage
	{
		/// <summary>
		/// Returns the outer StackLayout as an object, which adds a 10-unit padding around the row
		/// grid on every side except the top.
		/// </summary>
		internal object LoadDataTemplate()
		{
			StackLayout mainstack = new StackLayout();
			mainstack.Padding = new Thickness(10, 0, 10, 10);

			Grid MyListItem = new Grid();
			// The fixed 50-unit first column leaves 5 units on each side of the 40-unit photo
			// frame, and the star column takes the rest of the width.
			MyListItem.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
			MyListItem.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			MyListItem.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) });

			StackLayout stack = new StackLayout { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
			stack.Margin = new Thickness(0);
			stack.Padding = new Thickness(0);

			// A corner radius far above half of the 40-unit size, together with clipping, shows
			// the photo as a circle.
			Frame frame = new Frame { IsClippedToBounds = true, CornerRadius = 100, WidthRequest = 40, HeightRequest = 40 };
			frame.Margin = new Thickness(0);
			frame.Padding = new Thickness(0);
			Image Profile_Image = new Image
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Aspect = Aspect.AspectFill
			};
			Profile_Image.SetBinding(Image.SourceProperty, "Profile_URL");
			Profile_Image.Margin = new Thickness(0);
			frame.Content = Profile_Image;
			stack.Children.Add(frame);
			MyListItem.Children.Add(stack, 0, 0);
			StackLayout stacklayout = new StackLayout();

			StackLayout Labelstacklayout = new StackLayout();
			Labelstacklayout.Orientation = StackOrientation.Horizontal;
			Label Name = new Label() { Style = (Style)Application.Current.Resources["HeadLabel"] };
			Name.SetBinding(Label.TextProperty, "Employee_Name");

			// EndAndExpand pushes this badge to the far end of the horizontal stack, so the name
			// stays on the left.
			Frame FrameEmployee_Code = new Frame() { HorizontalOptions = LayoutOptions.EndAndExpand, BackgroundColor = Color.FromRgb(117, 185, 230), Margin = new Thickness(0), Padding = new Thickness(5, 0, 5, 0) };
			Label Employee_Code = new Label { TextColor = Color.White, FontAttributes = FontAttributes.Bold, Style = (Style)Application.Current.Resources["AllLabel"] };
			Employee_Code.SetBinding(Label.TextProperty, "Employee_Code");
			FrameEmployee_Code.Content = Employee_Code;
			Labelstacklayout.Children.Add(Name);
			Labelstacklayout.Children.Add(FrameEmployee_Code);
			StackLayout Timingstacklayout = new StackLayout();
			Timingstacklayout.Orientation = StackOrientation.Horizontal;
			Label Timinglabel = new Label { Style = (Style)Application.Current.Resources["AllLabel"], TextColor = Color.FromRgb(191, 191, 191) };
			// Joins the two bound times with a fixed separator, so From_Time "09:00" and To_Time
			// "18:00" show as "09:00 - 18:00".
			FormattedString formattedString = new FormattedString();
			Span fromTimeSpan = new Span();
			fromTimeSpan.SetBinding(Span.TextProperty, "From_Time");
			formattedString.Spans.Add(fromTimeSpan);
			formattedString.Spans.Add(new Span { Text = " - " });
			Span toTimeSpan = new Span();
			toTimeSpan.SetBinding(Span.TextProperty, "To_Time");
			formattedString.Spans.Add(toTimeSpan);
			Timinglabel.FormattedText = formattedString;
			Timingstacklayout.Children.Add(Timinglabel);
            Label Status = new Label() { Style = (Style)Application.Current.Resources["AllLabel"], HorizontalOptions = LayoutOptions.EndAndExpand };
            Status.SetBinding(Label.TextProperty, "Status");
			// Red is the default, and the trigger below overrides it only while the bound Status
			// equals "Ontime". The colour goes back to red when the status changes to any other
			// value.
			Status.TextColor = Color.Red;
            DataTrigger onTime = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("Status"),
                Value = "Ontime"
            };
            onTime.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Green });
			Status.Triggers.Add(onTime);
			Timingstacklayout.Children.Add(Status);
			stacklayout.Children.Add(Labelstacklayout);
			stacklayout.Children.Add(Timingstacklayout);
			BoxView lineSeparator = new BoxView { HeightRequest = 1, BackgroundColor = Color.FromRgb(191, 191, 191), HorizontalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(0, 0, 0, 0) };
			stacklayout.Children.Add(lineSeparator);

			MyListItem.Children.Add(stacklayout, 1, 0);
			mainstack.Children.Add(MyListItem);

			return mainstack;
		}
	}
}
