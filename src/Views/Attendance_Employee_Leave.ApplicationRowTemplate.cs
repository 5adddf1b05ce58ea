/*
 * Builds the row template for a list of leave applications: each row is a padded stack with the
 * application date above a white rounded card. Inside the card, a two-column grid shows the leave
 * type, the from–to date range and the truncated application text on the left. On the right is a
 * status badge whose background colour follows the bound status text through data triggers. All
 * bindings use property names taken from HR_Custom_LeaveApplications, so each row's binding
 * context must expose those names.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ZensaVik.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PancakeView = Xamarin.Forms.PancakeView;

namespace ZensaVik.Views
{
    public partial class Attendance_Employee_Leave : ContentPage
	{

        #region OtherMethods

        public DataTemplate LoadDataTemplate()
        {
            // The factory lambda runs once for each row the list creates, so every row gets its
            // own controls, triggers and bindings, and no row shares them with another.
            DataTemplate template = new DataTemplate(() =>
            {
                StackLayout stack = new StackLayout();
                stack.Padding = new Thickness(10);
                // Created first because the badge triggers below use this label as their binding
                // source before its own Status binding is set.
                Label lbl_Status = new Label();

                Grid grid = new Grid();

                Frame frame = new Frame()
                {
                    BackgroundColor = Color.White,
                    HasShadow = false,
                    CornerRadius = 10,
                    Padding = 0
                };

                StackLayout TopStack = new StackLayout();
                Label title = new Label() { Style = (Style)Application.Current.Resources["AllLabel"] };
                // The format gives a two-digit day, the full month name in the current culture, a
                // comma and a four-digit year.
                title.SetBinding(Label.TextProperty, nameof(HR_Custom_LeaveApplications.Application_Date), stringFormat: "{0:dd MMMM, yyyy}");
                title.Margin = new Thickness(5, 0, 0, 0);
                title.Style = (Style)Application.Current.Resources["AllLabel"];
                // Added to the outer stack rather than the grid, so the date sits above the card
                // and not inside it.
                stack.Children.Add(title);
                // The first column takes all width left over after the fixed 80-unit second
                // column, which holds the status badge.
                grid.ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = 80 } };
                TopStack.SetValue(Grid.ColumnProperty, 0);
                TopStack.Margin = new Thickness(20);

                Label LeaveType = new Label();
                LeaveType.SetBinding(Label.TextProperty, nameof(HR_Custom_LeaveApplications.Leave_Type));
                LeaveType.HorizontalOptions = LayoutOptions.Start;
                LeaveType.Style = (Style)Application.Current.Resources["TitleLabelStyle"];
                TopStack.Children.Add(LeaveType);


                Label DateFromTo = new Label() { Style = (Style)Application.Current.Resources["AllLabel"] };
                DateFromTo.HorizontalOptions = LayoutOptions.Start;

                FormattedString fs = new FormattedString();
                Span span1 = new Span(); span1.SetBinding(Span.TextProperty, nameof(HR_Custom_LeaveApplications.From_Date_String)); span1.FontAttributes = FontAttributes.Bold; fs.Spans.Add(span1);
                // A literal separator between the two bold bound dates, so the label reads as one
                // line of "from to to".
                Span span2 = new Span() { Text = "  to  " }; fs.Spans.Add(span2);
                Span span3 = new Span(); span3.SetBinding(Span.TextProperty, nameof(HR_Custom_LeaveApplications.To_Date_String)); span3.FontAttributes = FontAttributes.Bold; fs.Spans.Add(span3);
                DateFromTo.FormattedText = fs;
                TopStack.Children.Add(DateFromTo);


                Label conn = new Label() { Style = (Style)Application.Current.Resources["AllLabel"] };
                conn.SetValue(Grid.RowProperty, 2);
                conn.SetBinding(Label.TextProperty, nameof(HR_Custom_LeaveApplications.Application_Content));
                conn.SetDynamicResource(Label.TextColorProperty, "Gray-500");
                // Long application text is cut to one line ending in an ellipsis instead of
                // growing the row.
                conn.LineBreakMode = LineBreakMode.TailTruncation;
                conn.Style = (Style)Application.Current.Resources["AllLabel"];
                TopStack.Children.Add(conn);

                grid.Children.Add(TopStack);


                PancakeView.PancakeView pc = new PancakeView.PancakeView();
                pc.SetValue(Grid.ColumnProperty, 1);
                pc.HeightRequest = 20;
                pc.WidthRequest = 70;
                // Rounds the top-left and bottom-left corners only, giving a tab shape against the
                // card's right edge.
                pc.CornerRadius = new CornerRadius(15, 0, 15, 0);
                pc.Margin = new Thickness(0, 20, 0, 0);
                pc.Padding = new Thickness(8, 3, 10, 3);
                // A pale fallback colour that stays when the status text matches none of the three
                // trigger values.
                pc.BackgroundColor = Color.FromHex("#FDF6E4");
                pc.HorizontalOptions = LayoutOptions.End;
                pc.VerticalOptions = LayoutOptions.Start;

                // Each trigger matches the label's text exactly, so "Pending", "Approved" and
                // "Rejected" switch the colour, while any other spelling or value keeps the
                // fallback.
                pc.Triggers.Add(new DataTrigger(typeof(PancakeView.PancakeView))
                {
                    Binding = new Binding { Source = lbl_Status, Path = "Text" },
                    Value = "Pending",
                    Setters =
                    {
                        new Setter { Property = PancakeView.PancakeView.BackgroundColorProperty, Value = Color.FromHex("#FFA100") }
                    }
                });
                pc.Triggers.Add(new DataTrigger(typeof(PancakeView.PancakeView))
                {
                    Binding = new Binding { Source = lbl_Status, Path = "Text" },
                    Value = "Approved",
                    Setters =
                    {
                        new Setter { Property = PancakeView.PancakeView.BackgroundColorProperty, Value = Color.FromHex("#46BF43") }
                    }
                });
                // Unlike the two fixed hex colours, this one is looked up through the "Red"
                // resource key.
                pc.Triggers.Add(new DataTrigger(typeof(PancakeView.PancakeView))
                {
                    Binding = new Binding { Source = lbl_Status, Path = "Text" },
                    Value = "Rejected",
                    Setters =
                    {
                        new Setter { Property = PancakeView.PancakeView.BackgroundColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("Red") }
                    }
                });

                // Binding after the triggers is fine: the triggers react whenever this text
                // changes, including its first value.
                lbl_Status.SetBinding(Label.TextProperty, nameof(HR_Custom_LeaveApplications.Status));
                lbl_Status.TextColor = Color.White;
                lbl_Status.FontSize = 11;
                lbl_Status.FontAttributes = FontAttributes.Bold;
                lbl_Status.Style = (Style)Application.Current.Resources["AllLabel"];

                // The white bold status text sits on the coloured badge background.
                pc.Content = lbl_Status;

                grid.Children.Add(pc);

                frame.Content = grid;
                stack.Children.Add(frame);

                return stack;
            });


            return template;
        }

        #endregion
    }
}
