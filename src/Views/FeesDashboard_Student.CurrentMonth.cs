/*
 * Captures the current month and year as text when the page is created, along with an integer page
 * index.
 */
using ZensaVik.Models;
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
    public partial class FeesDashboard_Student : ContentPage
    {
        /// <summary>
        /// The "MMM" format gives the abbreviated month name in the current culture. It is read
        /// once per page instance and is not refreshed afterwards.
        /// </summary>
        public string currentMonth = DateTime.Now.ToString("MMM");
        public string currentYear = DateTime.Now.ToString("yyyy");
        /// <summary>
        /// Starts at zero until it is assigned.
        /// </summary>
        public int pageIndex;
    }
}
