/*
 * Builds the compensatory-off page in code: a two-tab view whose "Applications" and "Add New" tabs
 * each hold a list, with taps on the second list going to the page's handler.
 */
#pragma warning disable 1591

using ZensaVik.Converters;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\HR_Leave_Application_Comp_Off.xaml")]
    public partial class HR_Leave_Application_Comp_Off : global::Xamarin.Forms.ContentPage {
        
        private global::Syncfusion.ListView.XForms.SfListView ListView_Applied_CompOff_Status;
        
        private global::Syncfusion.ListView.XForms.SfListView ListView_Applicable_Comp_Off;
        
        /// <summary>
        /// Each template loader gets its template, list, tab, tab view, layout and page before any
        /// rows are made.
        /// </summary>
        private void InitializeComponent() {
            var resources = new ResourceDictionary();
            resources.Add("NoOfDaysConverter", new NoOfDaysConverter());
            Resources = resources;
            SetDynamicResource(BackgroundColorProperty, "GrayShadowBackgroundColor");
            Title = "Compensatory  Off";

            var LeaveApplicationMaintPage = new StackLayout();

            var PageTabview = new SfTabView();
            PageTabview.VisibleHeaderCount = 2;
            PageTabview.BackgroundColor = (Color)Application.Current.Resources["GrayShadowBackgroundColor"];
            PageTabview.SelectionIndicatorSettings = new SelectionIndicatorSettings
            {
                Color = Color.Orange,
                StrokeThickness = 3.0,
                AnimationDuration = 250,
                Position = SelectionIndicatorPosition.Bottom
            };

            // Applications tab
            var TabApplied = new SfTabItem();
            var appliedHeader = new Grid();
            var appliedLabel = new Label
            {
                Text = "Applications",
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                Style = (Style)Application.Current.Resources["TitleLabelStyle"]
            };
            appliedHeader.Children.Add(appliedLabel);
            TabApplied.HeaderContent = appliedHeader;

            ListView_Applied_CompOff_Status = new SfListView
            {
                StyleId = "ListView_Applied_CompOff_Status",
                AutoFitMode = AutoFitMode.DynamicHeight,
                SelectionBackgroundColor = Color.Transparent,
                IsScrollingEnabled = true
            };
            var appliedTemplateLoader = new AppliedCompOffItemTemplate();
            var appliedTemplate = new DataTemplate(appliedTemplateLoader.LoadDataTemplate);
            appliedTemplateLoader.parentValues = new object[] { appliedTemplate, ListView_Applied_CompOff_Status, TabApplied, PageTabview, LeaveApplicationMaintPage, this };
            appliedTemplateLoader.root = this;
            ListView_Applied_CompOff_Status.ItemTemplate = appliedTemplate;
            TabApplied.Content = ListView_Applied_CompOff_Status;
            PageTabview.Items.Add(TabApplied);

            // Add New tab
            var TabAdd = new SfTabItem();
            var addHeader = new Grid();
            var addLabel = new Label
            {
                Text = "Add New",
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                Style = (Style)Application.Current.Resources["TitleLabelStyle"]
            };
            addHeader.Children.Add(addLabel);
            TabAdd.HeaderContent = addHeader;

            ListView_Applicable_Comp_Off = new SfListView
            {
                StyleId = "ListView_Applicable_Comp_Off",
                AutoFitMode = AutoFitMode.DynamicHeight,
                SelectionBackgroundColor = Color.Transparent,
                IsScrollingEnabled = true
            };
            ListView_Applicable_Comp_Off.SetBinding(SfListView.TapCommandParameterProperty, new Binding("."));
            ListView_Applicable_Comp_Off.ItemTapped += this.ListView_Applicable_Comp_Off_ItemTapped;
            var applicableTemplateLoader = new ApplicableCompOffItemTemplate();
            var applicableTemplate = new DataTemplate(applicableTemplateLoader.LoadDataTemplate);
            applicableTemplateLoader.parentValues = new object[] { applicableTemplate, ListView_Applicable_Comp_Off, TabAdd, PageTabview, LeaveApplicationMaintPage, this };
            applicableTemplateLoader.root = this;
            ListView_Applicable_Comp_Off.ItemTemplate = applicableTemplate;
            TabAdd.Content = ListView_Applicable_Comp_Off;
            PageTabview.Items.Add(TabAdd);

            LeaveApplicationMaintPage.Children.Add(PageTabview);
            Content = LeaveApplicationMaintPage;
        }
    }
}
