/*
 * Builds in code the visual tree for one applied comp-off item: a date heading above a white
 * rounded card. The card's wide left column holds the attendance status, the from–to period, the
 * truncated content text, and session and day-count badges, while a fixed right column holds a
 * status badge. Labels and spans bind to properties of the item's binding context, so one tree
 * serves whichever item it is given. Styles, colours and the day converter are fetched by key
 * through FindResource, which searches parentValues in order and then the application resources.
 * The status badge recolours itself through data triggers that watch its own label's text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using Connectivity = Plugin.Connectivity.CrossConnectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.TabView;
using Xamarin.Essentials;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms.PancakeView;

namespace ZensaVik.Views
{
	public partial class HR_Leave_Application_Comp_Off : ContentPage
	{
		private sealed partial class AppliedCompOffItemTemplate
		{
			/// <summary>
			/// The elements whose resources FindResource searches, nearest first, and the page.
			/// </summary>
			internal object[] parentValues;
			internal HR_Leave_Application_Comp_Off root;

			/// <summary>
			/// Builds a new tree on each call. parentValues should be set before calling, or every
			/// lookup falls back to application resources alone; a key found nowhere leaves that
			/// style or converter null.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var itemLayout = new StackLayout { Padding = new Thickness(10) };
				// A name scope on this item's root keeps "lbl_Status" local to this item, so
				// registering the same name in every item does not clash.
				Xamarin.Forms.Internals.INameScope nameScope = new Xamarin.Forms.Internals.NameScope();
				Xamarin.Forms.Internals.NameScope.SetNameScope(itemLayout, nameScope);

				var applicationDateLabel = new Label { Margin = new Thickness(5, 0, 0, 0) };
				// Shows a two-digit day, the full month name, a comma and a four-digit year.
				applicationDateLabel.SetBinding(Label.TextProperty, new Binding("Application_Date", stringFormat: "{0:dd MMMM, yyyy}"));
				applicationDateLabel.Style = FindStyle("AllLabel");
				itemLayout.Children.Add(applicationDateLabel);

				var card = new Frame
				{
					HasShadow = false,
					BackgroundColor = Color.White,
					CornerRadius = 10f,
					Padding = new Thickness(0)
				};

				var cardGrid = new Grid();
				cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				// Column 0 takes all width left over after the 80-unit column 1, which holds the
				// status badge.
				cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

				var detailsLayout = new StackLayout { Margin = new Thickness(20) };
				Grid.SetColumn(detailsLayout, 0);

				var attendanceStatusLabel = new Label { HorizontalOptions = LayoutOptions.Start };
				attendanceStatusLabel.SetBinding(Label.TextProperty, "Attendance_Status");
				attendanceStatusLabel.Style = FindStyle("TitleLabelStyle");
				detailsLayout.Children.Add(attendanceStatusLabel);

				var periodLabel = new Label { HorizontalOptions = LayoutOptions.Start };
				periodLabel.Style = FindStyle("AllLabel");
				var fromDateSpan = new Span { FontAttributes = FontAttributes.Bold };
				fromDateSpan.SetBinding(Span.TextProperty, new Binding("From_Date", stringFormat: "{0:dd-MMM-yyyy}"));
				var toDateSpan = new Span { FontAttributes = FontAttributes.Bold };
				toDateSpan.SetBinding(Span.TextProperty, new Binding("To_Date", stringFormat: "{0:dd-MMM-yyyy}"));
				periodLabel.FormattedText = new FormattedString
				{
					Spans = { fromDateSpan, new Span { Text = "  to  " }, toDateSpan }
				};
				detailsLayout.Children.Add(periodLabel);

				var contentLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation };
				Grid.SetRow(contentLabel, 2);
				contentLabel.SetBinding(Label.TextProperty, "Application_Content");
				contentLabel.SetDynamicResource(Label.TextColorProperty, "Gray-500");
				contentLabel.Style = FindStyle("AllLabel");
				detailsLayout.Children.Add(contentLabel);

				var badgesLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

				var sessionBadge = new Xamarin.Forms.PancakeView.PancakeView
				{
					HorizontalOptions = LayoutOptions.Start,
					Padding = new Thickness(8, 2),
					CornerRadius = new CornerRadius(10)
				};
				// The pattern match sets the background only when the key exists and holds a
				// Color; otherwise the badge keeps its default background.
				if (FindResource("Gray-200") is Color sessionBadgeColor)
					sessionBadge.BackgroundColor = sessionBadgeColor;
				var sessionLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 12 };
				sessionLabel.SetBinding(Label.TextProperty, "Day_Session");
				sessionLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");
				sessionLabel.Style = FindStyle("AllLabel");
				sessionBadge.Content = sessionLabel;
				badgesLayout.Children.Add(sessionBadge);

				var daysBadge = new Xamarin.Forms.PancakeView.PancakeView
				{
					HorizontalOptions = LayoutOptions.Start,
					Padding = new Thickness(8, 2),
					CornerRadius = new CornerRadius(10)
				};
				if (FindResource("Gray-200") is Color daysBadgeColor)
					daysBadge.BackgroundColor = daysBadgeColor;
				var daysLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 12 };
				daysLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");
				daysLabel.Style = FindStyle("AllLabel");
				var daysSpan = new Span();
				// For a numeric value, "0.#" keeps at most one decimal digit and drops a trailing
				// zero, so 1.5 shows as "1.5" and 2 as "2".
				daysSpan.SetBinding(Span.TextProperty, new Binding("Numberof_Days", stringFormat: "{0:0.#}"));
				var daysUnitSpan = new Span();
				// The same property is bound a second time so the converter can produce the unit
				// text beside the number; if the converter key is not found, the raw value appears
				// instead.
				daysUnitSpan.SetBinding(Span.TextProperty, new Binding("Numberof_Days", converter: FindResource("NoOfDaysConverter") as IValueConverter));
				daysLabel.FormattedText = new FormattedString
				{
					Spans = { daysSpan, new Span { Text = " " }, daysUnitSpan }
				};
				daysBadge.Content = daysLabel;
				badgesLayout.Children.Add(daysBadge);

				detailsLayout.Children.Add(badgesLayout);
				cardGrid.Children.Add(detailsLayout);

				var statusBadge = new Xamarin.Forms.PancakeView.PancakeView
				{
					HeightRequest = 20,
					WidthRequest = 70,
					CornerRadius = new CornerRadius(15, 0, 15, 0),
					Margin = new Thickness(0, 20, 0, 0),
					Padding = new Thickness(8, 3, 10, 3),
					BackgroundColor = Color.FromHex("#FDF6E4"),
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Start
				};
				Grid.SetColumn(statusBadge, 1);

				var statusLabel = new Label
				{
					StyleId = "lbl_Status",
					TextColor = Color.White,
					FontSize = 11,
					FontAttributes = FontAttributes.Bold
				};
				nameScope.RegisterName("lbl_Status", statusLabel);

				statusBadge.Triggers.Add(CreateStatusTrigger(statusLabel, "Pending", Color.FromHex("#FFA100")));
				statusBadge.Triggers.Add(CreateStatusTrigger(statusLabel, "Approved", Color.FromHex("#46BF43")));
				// The setter value is a DynamicResource rather than a fixed colour, so the
				// background comes from the "Red" resource when the trigger applies.
				statusBadge.Triggers.Add(CreateStatusTrigger(statusLabel, "Rejected", new Xamarin.Forms.Internals.DynamicResource("Red")));

				statusLabel.SetBinding(Label.TextProperty, "Status");
				statusLabel.Style = FindStyle("AllLabel");
				statusBadge.Content = statusLabel;
				cardGrid.Children.Add(statusBadge);

				card.Content = cardGrid;
				itemLayout.Children.Add(card);
				return itemLayout;
			}

			/// <summary>
			/// The binding's explicit source makes the trigger follow the label's Text rather than
			/// the badge's binding context. When the text equals status, the badge background takes
			/// backgroundColor, and the setter is undone when the text stops matching.
			/// </summary>
			private static DataTrigger CreateStatusTrigger(Label statusLabel, string status, object backgroundColor)
			{
				var trigger = new DataTrigger(typeof(Xamarin.Forms.PancakeView.PancakeView))
				{
					Binding = new Binding("Text", source: statusLabel),
					Value = status
				};
				trigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = backgroundColor });
				return trigger;
			}

			private Style FindStyle(string key)
			{
				// The as cast yields null both for a missing key and for a value that is not a
				// Style.
				return FindResource(key) as Style;
			}

			/// <summary>
			/// Returns the first match, checking parentValues in array order; entries that are not
			/// VisualElements, or have no resources, are skipped.
			/// </summary>
			private object FindResource(string key)
			{
				if (parentValues != null)
				{
					foreach (object parent in parentValues)
					{
						if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
							return value;
					}
				}
				// Application resources are the last fallback; if there is no current application
				// or no such key, null is returned.
				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object applicationValue))
					return applicationValue;
				return null;
			}
		}
	}
}
