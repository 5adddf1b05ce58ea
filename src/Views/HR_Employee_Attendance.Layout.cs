/*
 * Builds the employee attendance page in code: an institute combo box sits above a list of
 * attendance rows. InitializeComponent creates both controls, keeps them in fields and wires the
 * combo box's SelectionChanged to InstList_SelectionChanged. Each list row comes from
 * CreateAttendanceTemplate, which binds by name to Profile_URL, Employee_Name, Employee_Code,
 * From_Time, To_Time and Status on whatever item objects the list is given.
 */
using System;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HR_Employee_Attendance : ContentPage
    {
        /// <summary>
        /// Assigned by InitializeComponent, so it stays null until that method has run.
        /// </summary>
        private SfComboBox InstList;
        private SfListView EmployeeAttendanceList;

        /// <summary>
        /// Must run before anything reads InstList, EmployeeAttendanceList or Content, since it
        /// assigns all three; the combo box shows each item's Inst_FullName and reports Inst_ID as
        /// its selected value.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Employee Attendance";
            var mainStack = new StackLayout { Padding = new Thickness(10, 10, 10, 0) };

            InstList = new SfComboBox
            {
                BackgroundColor = Color.Transparent,
                HeightRequest = 40,
                DisplayMemberPath = "Inst_FullName",
                SelectedValuePath = "Inst_ID",
                ItemTemplate = CreateInstituteItemTemplate()
            };
            InstList.SelectionChanged += InstList_SelectionChanged;
            mainStack.Children.Add(InstList);

            EmployeeAttendanceList = new SfListView
            {
                AutoFitMode = AutoFitMode.DynamicHeight,
                SelectionBackgroundColor = Color.Transparent,
                ItemTemplate = CreateAttendanceTemplate()
            };
            mainStack.Children.Add(EmployeeAttendanceList);

            Content = mainStack;
        }

        private static DataTemplate CreateAttendanceTemplate()
        {
            // The factory runs once for each row the list creates, so every row gets its own
            // controls, and its bindings resolve against that row's item.
            return new DataTemplate(() =>
            {
                StackLayout RootLayout = new StackLayout { Padding = new Thickness(10, 0, 10, 10) };

                Grid grid = new Grid();
                // The single Auto row takes the height of its tallest content, and DynamicHeight
                // on the list lets each row grow to match.
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });
                // A fixed 50-unit column holds the avatar, and the star column gives all remaining
                // width to the text.
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(50) });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                StackLayout ProfileLayout = new StackLayout();
                Grid.SetRow(ProfileLayout, 0);
                Grid.SetColumn(ProfileLayout, 1);

                //Image
                StackLayout stack2 = new StackLayout { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, Padding = 0, Margin = 0 };
                Grid.SetRow(stack2, 0);
                Grid.SetColumn(stack2, 0);
                // With clipping on, the large corner radius on a 40 by 40 frame clips the picture
                // to a round shape.
                Frame frame = new Frame { IsClippedToBounds = true, CornerRadius = 100, WidthRequest = 40.0, HeightRequest = 40.0, Margin = 0, Padding = 0 };
                Image profileImg = new Image { Margin = 0 };
                profileImg.SetBinding(Image.SourceProperty, new Binding("Profile_URL"));
                profileImg.HorizontalOptions = LayoutOptions.Center;
                profileImg.VerticalOptions = LayoutOptions.Center;
                profileImg.Aspect = Aspect.AspectFill;
                frame.Content = profileImg;

                stack2.Children.Add(frame);

                grid.Children.Add(stack2);

                StackLayout stack3 = new StackLayout { Orientation = StackOrientation.Horizontal };
                Label Employee_Name_Lbl = new Label();
                Employee_Name_Lbl.SetBinding(Label.TextProperty, new Binding("Employee_Name"));
                // The resource indexer throws if the "HeadLabel" key is absent from the
                // application resources.
                Employee_Name_Lbl.Style = (Style)App.Current.Resources["HeadLabel"];

                stack3.Children.Add(Employee_Name_Lbl);

                // EndAndExpand pushes the employee code badge to the far right of the name row.
                Frame frame2 = new Frame { HorizontalOptions = LayoutOptions.EndAndExpand, BackgroundColor = Color.FromHex("#75B9E6"), Margin = 0, Padding = new Thickness(5, 0, 5, 0) };
                Label Employee_Code_Lbl = new Label();
                Employee_Code_Lbl.SetBinding(Label.TextProperty, new Binding("Employee_Code"));
                Employee_Code_Lbl.Style = (Style)App.Current.Resources["AllLabel"];
                Employee_Code_Lbl.TextColor = Color.White;
                Employee_Code_Lbl.FontAttributes = FontAttributes.Bold;

                frame2.Content = Employee_Code_Lbl;

                stack3.Children.Add(frame2);

                ProfileLayout.Children.Add(stack3);


                StackLayout stack4 = new StackLayout { Orientation = StackOrientation.Horizontal };
                Label Date_Lbl = new Label();
                Date_Lbl.Style = (Style)App.Current.Resources["AllLabel"];
                Date_Lbl.TextColor = Color.FromRgb(191, 191, 191);
                Span FromTimeSpan = new Span();
                FromTimeSpan.SetBinding(Span.TextProperty, new Binding("From_Time"));
                Span Spacer = new Span() { Text = " - " };
                Span ToTimeSpan = new Span();
                ToTimeSpan.SetBinding(Span.TextProperty, new Binding("To_Time"));
                // If From_Time is "09:00" and To_Time is "17:00", the label shows "09:00 - 17:00".
                Date_Lbl.FormattedText = new FormattedString { Spans = { FromTimeSpan, Spacer, ToTimeSpan } };
                stack4.Children.Add(Date_Lbl);

                Label Status_Lbl = new Label();
                Status_Lbl.SetBinding(Label.TextProperty, new Binding("Status"));
                Status_Lbl.Style = (Style)App.Current.Resources["AllLabel"];
                Status_Lbl.HorizontalOptions = LayoutOptions.EndAndExpand;
                // Red is the default status colour, and the trigger below overrides it.
                Status_Lbl.TextColor = Color.Red;

                //Exceptional Color for green
                DataTrigger trg2 = new DataTrigger(typeof(Label));
                trg2.Binding = new Binding("Status");
                // The match is an exact comparison, so "Ontime" turns green while "OnTime" or
                // "Late" stay red.
                trg2.Value = "Ontime";
                Setter settor = new Setter();
                settor.Property = Label.TextColorProperty;
                settor.Value = "Green";
                settor.Value = Color.Green;
                trg2.Setters.Add(settor);
                // When Status stops equalling "Ontime", the trigger's setter is undone and the
                // text returns to red.
                Status_Lbl.Triggers.Add(trg2);

                stack4.Children.Add(Status_Lbl);

                ProfileLayout.Children.Add(stack4);

                // This grey divider sits only in the text column, so it starts after the avatar.
                BoxView SepratorView = new BoxView { HeightRequest = 1, BackgroundColor = Color.FromRgb(191, 191, 191), HorizontalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(0, 0, 0, 0) };
                ProfileLayout.Children.Add(SepratorView);

                grid.Children.Add(ProfileLayout);

                RootLayout.Children.Add(grid);

                return RootLayout;
            });
        }
    }
}
