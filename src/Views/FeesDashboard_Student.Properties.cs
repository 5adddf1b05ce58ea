/*
 * Holds bindable page state (search keyword, record count and refresh, data, empty and no-internet
 * flags) plus a row type pairing an amount with a fee type. Each setter stores its field, then
 * raises OnPropertyChanged with its own name so bound views update.
 */
using Syncfusion.SfChart.XForms;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    public partial class FeesDashboard_Student : ContentPage
    {
        /// <summary>
        /// Created with the page and kept for its lifetime.
        /// </summary>
        private HttpClient client = new HttpClient();
        private string _searchKeyword = string.Empty;

        #region properties

        public bool IsLoadedOnce { get; set; } = false;
        public string SearchKeyword
        {
            get { return _searchKeyword; }
            set
            {
                _searchKeyword = value;
                // This name must match the property exactly, or bound views keep showing the old
                // value.
                OnPropertyChanged("SearchKeyword");
            }
        }

        /// <summary>
        /// Public field: writing it directly skips the setter and raises no notification; hasData,
        /// isEmpty and hasNoInternet behave the same way.
        /// </summary>
        public bool isRefreshing;

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set
            {
                isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
        }

        public bool hasData;
        public bool HasData
        {
            get { return hasData; }
            set
            {
                hasData = value;
                OnPropertyChanged("HasData");
            }
        }

        private int _totalNoofRecord;

        public int TotalNoofRecord
        {
            get { return _totalNoofRecord; }
            set
            {
                _totalNoofRecord = value;
                OnPropertyChanged("TotalNoofRecord");
            }
        }

        public bool isEmpty;

        public bool IsEmpty
        {
            get { return isEmpty; }
            set
            {
                isEmpty = value;
                OnPropertyChanged("IsEmpty");
            }
        }

        public bool hasNoInternet;

        public bool HasNoInternet
        {
            get { return hasNoInternet; }
            set
            {
                hasNoInternet = value;
                OnPropertyChanged("HasNoInternet");
            }
        }

        #endregion

    }

    #region DashboardData
    public class FeesInstallmentDashboardData
    {
        public double Amount { get; set; }
        public string FeesType { get; set; }
        /// <summary>
        /// Equals the Amount property's name, so renaming that property requires changing this too.
        /// </summary>
        public const string CONST_AMOUNT = "Amount";

    }

    #endregion
}
