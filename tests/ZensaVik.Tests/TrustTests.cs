/*
 * Checks the HRM attendance screen for the HR head and for the Trust, and the Trust dashboard with
 * its tiles. Each test signs in through Session.As and taps a menu item, then reads screen text
 * with Sees or checks for alerts with Alerts. Days are picked as offsets from today, and most
 * cases compare today's figures with those of one or two days back.
 */
using System;
using Xunit;

namespace ZensaVik.Tests
{
    /// <summary>The HR-Head's and the Trust's employee attendance, and the Trust dashboard with its tiles.</summary>
    public class TrustTests
    {
        /// <summary>
        /// Signs in and opens the menu item, but does not dispose the session; each caller holds it
        /// in a using.
        /// </summary>
        static Session SignedIn(string user, string menuItem)
        {
            var app = Session.As(user);
            app.Do("tap " + menuItem);
            return app;
        }

        [Fact]
        public void TheHrHeadSeesTodaysAttendanceOfTheOwnInstituteOnly()
        {
            using var app = SignedIn("vikram", "HRM");
            var screen = app.Sees("EmployeeAttendanceList: 4 rows");
            // The list ends right after its only item, so the HR head has no other institute to
            // pick; an employee without a time shows "-" and Absent.
            Assert.Contains("InstList: <ZensaVik Public School> of ZensaVik Public School\n", screen);
            Assert.Contains("Priya Nair\nEMP504\n-\nAbsent", screen);
            Assert.Contains("Welcome, HR head!", app.Do("back"));
        }

        [Fact]
        public void TheTrustPicksAnotherInstituteAndSeesItsEmployeesToday()
        {
            using var app = SignedIn("sunil", "HRM");
            app.Sees("EmployeeAttendanceList: 4 rows");
            // Index 1 is the second institute, the junior college, with a single employee; the
            // screen ends on that row's "-" and Late.
            app.Do("pick InstList 1");
            var screen = app.Sees("EmployeeAttendanceList: 1 rows");
            Assert.Contains("InstList: <ZensaVik Junior College>", screen);
            Assert.Contains("Anil Kumar\nEMP505\n", screen);
            Assert.EndsWith(" -\nLate\n", screen);
        }

        [Fact]
        public void TheDashboardShowsTheCollectionsOfThePickedDayByHead()
        {
            using var app = SignedIn("sunil", "Dashboard");
            var screen = app.Sees("Fees_Collection_Main_Date: Rs. 85000.0");
            Assert.Contains("Fees_Collection_Trasnport_Date: Rs. 4500.0", screen);
            app.Do("date Date " + Session.Day(-1));
            screen = app.Sees("Fees_Collection_Main_Date: Rs. 10000.0");
            Assert.Contains("Fees_Collection_Misc_Date: Rs. 1000.0", screen);
            Assert.Contains("Fees_Collection_Hostel_Date: Rs. 25000.0", screen);
            // A head with nothing that day still shows, as Rs. 0.0.
            Assert.Contains("Fees_Collection_Trasnport_Date: Rs. 0.0", screen);
        }

        [Fact]
        public void TheInstituteTileShowsEachInstitutesCollectionsAndHidesOneWithNone()
        {
            using var app = SignedIn("sunil", "Dashboard");
            // The day is set, and its total waited for, before the tile opens, so the tile starts
            // on yesterday.
            app.Do("date Date " + Session.Day(-1));
            app.Sees("Rs. 10000.0");
            app.Do("tap Institute Wise");
            var screen = app.Sees("InstituteWiseFinanceSummary: 2 rows");
            // Yesterday the junior college still shows with main 0.0 because its hostel figure is
            // 25000.0; two days back only the public school remains, so an institute with nothing
            // under any head is left out.
            Assert.Contains("Header_01: ZensaVik Junior College\nMain Fees Collection\nFees_Collection_Main_Date_Inst: 0.0", screen);
            Assert.Contains("Fees_Collection_Hostel_Date_Inst: 25000.0", screen);
            app.Do("date Date " + Session.Day(-2));
            screen = app.Sees("InstituteWiseFinanceSummary: 1 rows");
            Assert.Contains("Header_01: ZensaVik Public School\nMain Fees Collection\nFees_Collection_Main_Date_Inst: 5000.0", screen);
        }

        [Fact]
        public void TheAcademicYearTileChartsTheAdmissionsOfThePickedYear()
        {
            using var app = SignedIn("sunil", "Dashboard");
            app.Do("tap Academic Year Wise");
            Assert.Contains("AYList: <2026-27>", app.Sees("Chart: chart ZPS=5, ZJC=1"));
            // Index 1 is 2025-26, which charts only ZPS=1.
            app.Do("pick AYList 1");
            var screen = app.Sees("Chart: chart ZPS=1");
            Assert.Contains("AYList: <2025-26>", screen);
            Assert.DoesNotContain("ZJC=", screen);
            // Index -1 clears the year, and the chart is expected to show the NO DATA! title
            // instead of bars.
            app.Step("pick AYList -1", "Chart: title NO DATA!");
        }

        [Fact]
        public void OfflineTheDashboardItsTilesAndHrmSaySoAndStayOpen()
        {
            const string Offline = "ERROR! | Dear User, please check your internet connection!";
            using var app = SignedIn("sunil", "Dashboard");
            app.Do("tap Academic Year Wise");
            app.Sees("Chart: chart ZPS=5, ZJC=1");
            // The year tile is loaded while online; after this, back returns to the dashboard, and
            // each tile is opened, dated and left, all offline, before the menu items are tried.
            app.Offline();
            app.Alerts("pick AYList 1", Offline);
            app.Do("back");
            app.Alerts("date Date " + Session.Day(-1), Offline);
            foreach (var tile in new[] { "Institute Wise", "Income and Expenses", "Transactions" })
            {
                app.Alerts("tap " + tile, Offline);
                app.Alerts("date Date " + Session.Day(-2), Offline);
                app.Do("back");
            }
            app.Alerts("tap Dashboard", Offline);
            app.Alerts("tap HRM", Offline);
            app.NothingFailed();
        }

        [Fact]
        public void TheIncomeTileShowsIncomeExpensesAndProfitOfThePickedDay()
        {
            using var app = SignedIn("sunil", "Dashboard");
            app.Do("tap Income and Expenses");
            // Profit is income less expenses: 100000.0 - 20500.0 = 79500.0 today, and 39000.0 -
            // 67000.0 = -28000.0 yesterday, so a loss shows as negative.
            var screen = app.Sees("Income_FA: 100000.0");
            Assert.Contains("Expense_FA: 20500.0", screen);
            Assert.Contains("Profit: 79500.0", screen);
            app.Do("date Date " + Session.Day(-1));
            screen = app.Sees("Profit: -28000.0");
            Assert.Contains("Income_FA: 39000.0", screen);
            Assert.Contains("Expense_FA: 67000.0", screen);
        }

        [Fact]
        public void TheTransactionsTileCountsTheRowsOfThePickedDayPerTable()
        {
            using var app = SignedIn("sunil", "Dashboard");
            app.Do("tap Transactions");
            // Each row gives a table's added, deleted and cancelled counts for the picked day.
            var screen = app.Sees("lst: 6 rows");
            Assert.Contains("Table_Name: Account Vouchers\nAddCount: 4\nDeleteCount: 0\nCancelCount: 1", screen);
            app.Do("date Date " + Session.Day(-2));
            // Two days back the vouchers show 1 added and 1 deleted, so a deletion count of 1
            // marks the change of day.
            screen = app.Sees("DeleteCount: 1");
            Assert.Contains("Table_Name: Fees Receipts\nAddCount: 1\n", screen);
            Assert.Contains("Table_Name: Account Vouchers\nAddCount: 1\nDeleteCount: 1\nCancelCount: 0", screen);
            Assert.Contains("Table_Name: Employee Attendance\nAddCount: 5", screen);
        }
    }
}
