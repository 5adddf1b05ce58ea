/*
 * Builds the student fees page entirely in code rather than XAML. Five fee and payment lists are
 * created first, each with its own item template and, for four of them, an empty-state message.
 * The lists are then nested in tab views. The outer bar has three tabs: Payment, Installment and
 * History. Payment and History each hold a two-tab sub-bar for main and misc fees. The fields keep
 * references to the lists after the layout is built.
 */
using ZensaVik.Models;
using Syncfusion.XForms.TabView;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    public partial class FeesDashboard_Student : ContentPage
    {
        private CollectionView listView_Student_Fees;
        private CollectionView Misc_Fees_CollectionView;
        private CollectionView listView_Fees_Installment;
        private CollectionView listView_Payment_History_Main;
        private CollectionView listView_Payment_History_Misc;

        public FeesDashboard_Student()
        {
            // Builds the whole visual tree; the list fields stay null until this runs.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            BackgroundColor = (Color)GetResource("GrayShadowBackgroundColor");
            Title = "Fees";

            listView_Student_Fees = CreateFeesCollectionView(
                new StudentFeesTemplate { root = this }.LoadDataTemplate, null);
            Misc_Fees_CollectionView = CreateFeesCollectionView(
                CreateMiscFeesTemplate().CreateContent, "No misc. fees found!");
            listView_Fees_Installment = CreateFeesCollectionView(
                CreateInstallmentTemplate().CreateContent, "No Fees Installment(s) found!");
            listView_Payment_History_Main = CreateFeesCollectionView(
                new PaymentHistoryMainTemplate { root = this }.LoadDataTemplate, "No main fees found!");
            listView_Payment_History_Misc = CreateFeesCollectionView(
                new PaymentHistoryMiscTemplate { root = this }.LoadDataTemplate, "No miscellaneous fees found!");

            var feesTabView = CreateSubTabView();
            feesTabView.Items.Add(CreateTabItem(null, "Main Fees", listView_Student_Fees));
            feesTabView.Items.Add(CreateTabItem(null, "Misc. Fees", Misc_Fees_CollectionView));

            var historyTabView = CreateSubTabView();
            historyTabView.Items.Add(CreateTabItem(null, "Main Fees", listView_Payment_History_Main));
            historyTabView.Items.Add(CreateTabItem(null, "Misc. Fees", listView_Payment_History_Misc));

            var mainTabView = new SfTabView
            {
                VisibleHeaderCount = 3,
                Margin = new Thickness(10, 5, 10, 5),
                BackgroundColor = (Color)GetResource("GrayShadowBackgroundColor"),
                SelectionIndicatorSettings = new SelectionIndicatorSettings
                {
                    Color = (Color)GetResource("Orange"),
                    StrokeThickness = 3,
                    AnimationDuration = 250,
                    Position = SelectionIndicatorPosition.Bottom
                }
            };
            mainTabView.Items.Add(CreateTabItem("Fees", "Payment", feesTabView));
            mainTabView.Items.Add(CreateTabItem("Installment", "Installment", listView_Fees_Installment));
            mainTabView.Items.Add(CreateTabItem("History", "History", historyTabView));

            Content = mainTabView;
        }

        private SfTabView CreateSubTabView()
        {
            // Sub-bars show both headers at once and fill the selected header with gray, unlike
            // the outer bar's orange underline.
            return new SfTabView
            {
                VisibleHeaderCount = 2,
                BackgroundColor = (Color)GetResource("Gray-200"),
                SelectionIndicatorSettings = new SelectionIndicatorSettings
                {
                    Color = (Color)GetResource("Gray-300"),
                    StrokeThickness = 2,
                    AnimationDuration = 250,
                    Position = SelectionIndicatorPosition.Fill
                }
            };
        }

        private SfTabItem CreateTabItem(string title, string headerText, View content)
        {
            var item = new SfTabItem
            {
                HeaderContent = CreateTabHeader(headerText),
                Content = content
            };
            // Only the outer tabs pass a title, so sub-tab items keep the default title.
            if (title != null)
            {
                item.Title = title;
            }
            return item;
        }

        private Grid CreateTabHeader(string text)
        {
            var header = new Grid();
            header.Children.Add(new Label
            {
                Text = text,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                Style = (Style)GetResource("TitleLabelStyle")
            });
            return header;
        }

        private CollectionView CreateFeesCollectionView(Func<object> loadTemplate, string emptyText)
        {
            var collectionView = new CollectionView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                BackgroundColor = (Color)GetResource("GrayShadowBackgroundColor"),
                ItemTemplate = new DataTemplate(loadTemplate)
            };
            // A null message, as for the main fees list, leaves the list with no EmptyView, so it
            // shows blank when empty.
            if (emptyText != null)
            {
                collectionView.EmptyView = CreateEmptyView(emptyText);
            }
            return collectionView;
        }

        private ContentView CreateEmptyView(string text)
        {
            var layout = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            layout.Children.Add(new Image
            {
                Source = "NoData.png",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 100,
                WidthRequest = 100,
                Aspect = Aspect.AspectFit
            });
            layout.Children.Add(new Label
            {
                Text = text,
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)GetResource("HeadingLabelStyle")
            });

            // The image sits centered above the message, with a 30-unit margin on every side.
            return new ContentView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Margin = new Thickness(30),
                Content = layout
            };
        }
    }
}
