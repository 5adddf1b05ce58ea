/*
 * Builds the visual for one comp-off attendance entry in code: a white framed card with the
 * status, the date, two rounded badges for the day type and the total hours, and a small
 * right-arrow button. LoadDataTemplate runs the template factory once and returns the created
 * view. The labels get their text from the binding context by property name. Styles and colors are
 * looked up by key on the owning page's resources first, then on the application's.
 */
using ZensaVik.Models;
using ZensaVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Xamarin.Essentials;
using System.Net.Http.Headers;
using Plugin.Connectivity;
using Newtonsoft.Json;
using System.Net.Http;
using Syncfusion.DataSource;
using Syncfusion.SfCalendar.XForms;
using Syncfusion.XForms.TabView;
using ZensaVik.Converters;
using Xamarin.Forms.PancakeView;

namespace ZensaVik.Views
{
	public partial class HR_Leave_Application_Comp_Off : ContentPage
	{
        private sealed class ApplicableCompOffItemTemplate
        {
            internal object[] parentValues;
            /// <summary>
            /// Page whose Resources are searched first. FindTemplateResource reads root.Resources
            /// without a null check, so this must be set before LoadDataTemplate is called.
            /// </summary>
            internal HR_Leave_Application_Comp_Off root;

            /// <summary>
            /// Returns the view built by CreateContent, not the DataTemplate itself, so each call
            /// creates a new, independent card.
            /// </summary>
            internal object LoadDataTemplate()
            {
                return new DataTemplate(() =>
                {
                    var statusLabel = new Label { Style = (Style)FindTemplateResource("TitleLabelStyle"), HorizontalOptions = LayoutOptions.Start };
                    statusLabel.SetBinding(Label.TextProperty, "Attendance_Status");

                    var dateLabel = new Label { StyleId = "Attendance_Date", Style = (Style)FindTemplateResource("AllLabel"), HorizontalOptions = LayoutOptions.Start };
                    dateLabel.SetBinding(Label.TextProperty, "Attendance_Date");

                    var dayTypeLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 12, Style = (Style)FindTemplateResource("AllLabel") };
                    dayTypeLabel.SetBinding(Label.TextProperty, "Half_Full_Day");
                    // A dynamic resource is found through the label's resource chain once it is in
                    // the tree, and the color follows later changes to that key. The badge
                    // backgrounds below are read once through FindTemplateResource and do not
                    // follow such changes.
                    dayTypeLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");

                    var hoursLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 12, Style = (Style)FindTemplateResource("AllLabel") };
                    // For a numeric value, #0.## keeps at least one integer digit and at most two
                    // decimals, with " Hours" as literal text: 7.5 gives "7.5 Hours", 8 gives "8
                    // Hours", 8.333 gives "8.33 Hours".
                    hoursLabel.SetBinding(Label.TextProperty, new Binding("Total_Hours", stringFormat: "{0:#0.## Hours}"));
                    hoursLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");

                    var detailsLayout = new StackLayout { Margin = 20, Children = { statusLabel,
                                                                 dateLabel,
                                                                     new StackLayout { Orientation = StackOrientation.Horizontal , Children = { new PancakeView { HorizontalOptions = LayoutOptions.Start ,
                                                                                                                                                       Padding = new Thickness(8,2,8,2), BackgroundColor = (Color)FindTemplateResource("Gray-200"), CornerRadius = new CornerRadius(10) ,
                                                                                                                                                       Content = dayTypeLabel
                                                                                                                                         },
                                                                     new PancakeView { HorizontalOptions = LayoutOptions.Start ,
                                                                                                                                                       Padding = new Thickness(8,2,8,2), BackgroundColor = (Color)FindTemplateResource("Gray-200"), CornerRadius = new CornerRadius(10) ,
                                                                                                                                                       Content = hoursLabel
                                                                                                                                         }} }
                                                                                             } };
                    Grid.SetColumn(detailsLayout, 0);

                    var arrowButton = new ImageButton { Source = ImageSource.FromFile("arrow_r.png"), Aspect = Aspect.AspectFit , BackgroundColor = Color.Transparent , HeightRequest = 15 , WidthRequest = 15 , HorizontalOptions = LayoutOptions.End , VerticalOptions = LayoutOptions.Center };
                    // Both children are placed in the star-sized first column. The arrow's End and
                    // Center options put it at the right edge of that column, vertically centered
                    // over the details.
                    Grid.SetColumn(arrowButton, 0);

                    // The first column takes all remaining width. The second is a fixed 10 units.
                    var grid = new Grid { ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = new GridLength(10) } } };
                    grid.Children.Add(detailsLayout);
                    grid.Children.Add(arrowButton);

                    // The frame has no padding, so spacing comes from the outer 10 padding and the
                    // details layout's margin of 20.
                    return new StackLayout { BackgroundColor = Color.White, Padding = 10, Children = {
                                                        new Frame { CornerRadius = 10, Padding = 0, HasShadow = false , BackgroundColor = Color.White, Content = grid } } };
                }).CreateContent();
            }

            /// <summary>
            /// Resolves a resource key for the template. A page entry overrides an application
            /// entry with the same key.
            /// </summary>
            object FindTemplateResource(string key)
            {
                if (root.Resources != null && root.Resources.TryGetValue(key, out var value))
                    return value;
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                // Returned when neither dictionary has the key. The callers' casts receive this
                // null directly.
                return null;
            }
        }
	}
}
