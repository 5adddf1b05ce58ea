/*
 * Builds, in code, the visual tree for one attendance row: a round profile picture beside the
 * employee's name and code badge, then a time range and status, then a thin separator line. Each
 * bound element is registered under its own name in a NameScope attached to the root. Each one
 * also binds to the property of the same name on the row's binding context. Label styles come from
 * the dynamic resources "HeadLabel" and "AllLabel". LoadDataTemplate builds new objects on every
 * call, so each row gets its own elements and its own scope.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ZensaVik.Views
{
	public partial class HR_Employee_Attendance : ContentPage
	{
		private sealed partial class AttendanceRowTemplate
		{
			internal object LoadDataTemplate()
			{
				var root = new StackLayout
				{
					Padding = new Thickness(10, 0, 10, 10)
				};
				// A name can be registered only once per scope, so each row needs its own scope
				// for names like "Profile_URL" to stay unique.
				var nameScope = new NameScope();
				NameScope.SetNameScope(root, nameScope);

				var grid = new Grid();
				// The fixed 50-unit column holds the picture, and the star column gives all
				// remaining width to the details.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var imageHolder = new StackLayout
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					Padding = new Thickness(0),
					Margin = new Thickness(0)
				};
				Grid.SetRow(imageHolder, 0);
				Grid.SetColumn(imageHolder, 0);

				// A CornerRadius of 100 is more than half of the 40x40 size, so with clipping on
				// the image is cut to a circle.
				var profileFrame = new Frame
				{
					IsClippedToBounds = true,
					CornerRadius = 100,
					WidthRequest = 40,
					HeightRequest = 40,
					Margin = new Thickness(0),
					Padding = new Thickness(0)
				};
				var profileImage = new Image
				{
					Margin = new Thickness(0),
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
					Aspect = Aspect.AspectFill,
					StyleId = "Profile_URL"
				};
				((INameScope)nameScope).RegisterName("Profile_URL", profileImage);
				// The path is resolved against the row's BindingContext, and a missing property
				// leaves the default value, which here means no image.
				profileImage.SetBinding(Image.SourceProperty, new Binding("Profile_URL"));
				profileFrame.Content = profileImage;
				imageHolder.Children.Add(profileFrame);
				grid.Children.Add(imageHolder);

				var details = new StackLayout();
				Grid.SetRow(details, 0);
				Grid.SetColumn(details, 1);

				var nameRow = new StackLayout
				{
					Orientation = StackOrientation.Horizontal
				};
				var employeeName = new Label
				{
					StyleId = "Employee_Name"
				};
				((INameScope)nameScope).RegisterName("Employee_Name", employeeName);
				employeeName.SetBinding(Label.TextProperty, new Binding("Employee_Name"));
				// A dynamic resource is looked up by key at runtime and follows later changes to
				// that key; if no resource has the key, the label keeps its default style.
				employeeName.SetDynamicResource(VisualElement.StyleProperty, "HeadLabel");
				nameRow.Children.Add(employeeName);

				var codeFrame = new Frame
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					BackgroundColor = Color.FromHex("#75B9E6"),
					Margin = new Thickness(0),
					Padding = new Thickness(5, 0, 5, 0)
				};
				var employeeCode = new Label
				{
					StyleId = "Employee_Code"
				};
				((INameScope)nameScope).RegisterName("Employee_Code", employeeCode);
				employeeCode.SetBinding(Label.TextProperty, new Binding("Employee_Code"));
				employeeCode.SetDynamicResource(VisualElement.StyleProperty, "AllLabel");
				// Values set directly on the element override those from the style, so the badge
				// stays white and bold whatever "AllLabel" sets.
				employeeCode.TextColor = Color.White;
				employeeCode.FontAttributes = FontAttributes.Bold;
				codeFrame.Content = employeeCode;
				nameRow.Children.Add(codeFrame);
				details.Children.Add(nameRow);

				var timeRow = new StackLayout
				{
					Orientation = StackOrientation.Horizontal
				};
				var timeLabel = new Label();
				timeLabel.SetDynamicResource(VisualElement.StyleProperty, "AllLabel");
				timeLabel.TextColor = Color.FromHex("#BFBFBF");

				// Joins From_Time, a literal " - " and To_Time in one label, so "09:00" and
				// "17:00" show as "09:00 - 17:00".
				var timeText = new FormattedString();
				var fromTime = new Span
				{
					StyleId = "From_Time"
				};
				((INameScope)nameScope).RegisterName("From_Time", fromTime);
				fromTime.SetBinding(Span.TextProperty, new Binding("From_Time"));
				timeText.Spans.Add(fromTime);
				timeText.Spans.Add(new Span { Text = " - " });
				var toTime = new Span
				{
					StyleId = "To_Time"
				};
				((INameScope)nameScope).RegisterName("To_Time", toTime);
				toTime.SetBinding(Span.TextProperty, new Binding("To_Time"));
				timeText.Spans.Add(toTime);
				timeLabel.FormattedText = timeText;
				timeRow.Children.Add(timeLabel);

				var status = new Label
				{
					StyleId = "Status"
				};
				((INameScope)nameScope).RegisterName("Status", status);
				status.SetBinding(Label.TextProperty, new Binding("Status"));
				status.SetDynamicResource(VisualElement.StyleProperty, "AllLabel");
				status.HorizontalOptions = LayoutOptions.EndAndExpand;
				// Red is the base colour; the trigger makes the text green only when Status equals
				// exactly "Ontime", so "OnTime", null or any other value stays red.
				status.TextColor = Color.Red;
				var onTimeTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding("Status"),
					Value = "Ontime"
				};
				onTimeTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Green });
				status.Triggers.Add(onTimeTrigger);
				timeRow.Children.Add(status);
				details.Children.Add(timeRow);

				// A one-unit height with FillAndExpand draws a full-width rule under each row's
				// details.
				var separator = new BoxView
				{
					HeightRequest = 1,
					BackgroundColor = Color.FromHex("#BFBFBF"),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(0, 0, 0, 0)
				};
				details.Children.Add(separator);
				grid.Children.Add(details);

				root.Children.Add(grid);
				return root;
			}
		}
	}
}
