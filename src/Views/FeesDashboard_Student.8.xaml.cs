using ZensaVik.Models;
using ZensaVik.Services;
using Syncfusion.SfChart.XForms;
using Syncfusion.XForms.TabView;
using Syncfusion.XForms.TextInputLayout;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeesDashboard_Student : ContentPage
    {
        /// <summary>
        /// Not read or filled by anything on this page; the receipt card's bindings resolve against
        /// whatever BindingContext is assigned, not this list.
        /// </summary>
        List<FeesDetail> DS = new List<FeesDetail>();
        /// <summary>
        /// Both strings are fixed once, when the page is constructed, so a page left open past
        /// midnight on a month's end keeps the old month and year.
        /// </summary>
        public string currentMonth = DateTime.Now.ToString("MMM");
        public string currentYear = DateTime.Now.ToString("yyyy");
        public int pageIndex;
        public FeesDashboard_Student()
        {
            InitializeComponent();
        }
    }
}
