/*
 * Builds, in code, the view for one row of the monthly attendance list: a bordered card holding a
 * four-column grid with the date, from and to times, and a coloured status badge, each bound to a
 * property of the row's data object. LoadDataTemplate styles its labels through FindStyle, which
 * searches parentValues before the running application's resources, so parentValues must be set
 * before a row is built.
 */
using ZensaVik.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Plugin.Connectivity;

namespace ZensaVik.Views
{
    public partial class HRMS_Employee_Monthly_Attendance : ContentPage
    {
		private sealed partial class AttendanceItemTemplate
		{
			/// <summary>
			/// The elements whose resources FindStyle searches, nearest first.
			/// </summary>
			internal object[] parentValues;

			internal object LoadDataTemplate()
			{
				var dateLabel = new Label();
				var fromTimeLabel = new Label();
				var toTimeLabel = new Label();
				var statusLabel = new Label();
				var statusBadge = new Xamarin.Forms.PancakeView.PancakeView();
				var rowGrid = new Grid();
				var card = new Xamarin.Forms.PancakeView.PancakeView();

				// Each card gets its own name scope, so every row can register "lblFrom_Time"
				// without clashing with other rows.
				var nameScope = new NameScope();
				NameScope.SetNameScope(card, nameScope);
				((INameScope)nameScope).RegisterName("lblFrom_Time", fromTimeLabel);
				// The registered name becomes the StyleId only when no StyleId was set.
				if (fromTimeLabel.StyleId == null)
				{
					fromTimeLabel.StyleId = "lblFrom_Time";
				}

				card.BackgroundColor = Color.Transparent;
				card.Padding = new Thickness(5, 10, 0, 10);
				card.Border = new Border
				{
					Color = Color.LightGray,
					Thickness = 1
				};

				// Star widths split the space left after the three 15-unit gaps in proportion, so
				// the date gets 35/101, each time gets 18/101 and the status gets 30/101.
				rowGrid.ColumnDefinitions = new ColumnDefinitionCollection
				{
					new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) }
				};
				rowGrid.ColumnSpacing = 15;
				rowGrid.HorizontalOptions = LayoutOptions.FillAndExpand;

				Grid.SetColumn(dateLabel, 0);
				// Shows the date as day/month/four-digit year, with a two-digit day and month.
				dateLabel.SetBinding(Label.TextProperty, new Binding("Attendance_Date", stringFormat: "{0:dd/MM/yyyy}"));
				dateLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
				dateLabel.HorizontalTextAlignment = TextAlignment.Start;
				dateLabel.Style = FindStyle("AllLabel");
				rowGrid.Children.Add(dateLabel);

				Grid.SetColumn(fromTimeLabel, 1);
				// A null time shows as "-" rather than as blank.
				fromTimeLabel.SetBinding(Label.TextProperty, new Binding("From_Time_String") { TargetNullValue = "-" });
				fromTimeLabel.Style = FindStyle("AllLabel");
				rowGrid.Children.Add(fromTimeLabel);

				Grid.SetColumn(toTimeLabel, 2);
				toTimeLabel.SetBinding(Label.TextProperty, new Binding("To_Time_String") { TargetNullValue = "-" });
				toTimeLabel.Style = FindStyle("AllLabel");
				rowGrid.Children.Add(toTimeLabel);

				Grid.SetColumn(statusBadge, 3);
				// The badge's background and the label's text colour both come from the item, so
				// each status supplies its own pair of colours.
				statusBadge.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Status_Color"));
				statusBadge.CornerRadius = new CornerRadius(5);
				statusBadge.Padding = new Thickness(5);
				statusBadge.HorizontalOptions = LayoutOptions.Start;

				statusLabel.SetBinding(Label.TextProperty, new Binding("Status"));
				statusLabel.SetBinding(Label.TextColorProperty, new Binding("ForeColor"));
				statusLabel.FontSize = 13;
				statusLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
				statusLabel.Style = FindStyle("AllLabel");

				statusBadge.Content = statusLabel;
				rowGrid.Children.Add(statusBadge);
				card.Content = rowGrid;
				return card;
			}

			/// <summary>
			/// Returns on the first element holding the key. If that value is not a Style, it
			/// returns null and does not search further.
			/// </summary>
			private Style FindStyle(string key)
			{
				object value;
				foreach (var parent in parentValues)
				{
					if (parent is VisualElement element && element.Resources.TryGetValue(key, out value))
					{
						return value as Style;
					}
					if (parent is Application app && app.Resources.TryGetValue(key, out value))
					{
						return value as Style;
					}
				}
				// Returns null when no resource matches, which leaves the label without a style.
				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
				{
					return value as Style;
				}
				return null;
			}
		}
    }
}
