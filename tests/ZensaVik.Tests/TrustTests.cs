using System;
using Xunit;

namespace ZensaVik.Tests
{
    /// <summary>Jobs H1-H6: the HR-Head's and the Trust's employee attendance, and the Trust dashboard with its tiles.</summary>
    public class TrustTests
    {
        static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

        static Session SignedIn(string user, string menuItem)
        {
            var app = new Session();
            app.SignIn(user, user + "@123");
            app.Phone.WaitFor(menuItem);
            app.Do("tap " + menuItem);
            return app;
        }

        /// <summary>Waits until the screen shows text, and gives the screen.</summary>
        static string Sees(Session app, string text)
        {
            var screen = app.Phone.WaitFor(text);
            Assert.Contains(text, screen);
            return screen.Replace("\r", "");
        }

        [Fact]
        public void TheHrHeadSeesTodaysAttendanceOfTheOwnInstituteOnly()
        {
            using var app = SignedIn("vikram", "HRM");
            var screen = Sees(app, "EmployeeAttendanceList: 4 rows");
            Assert.Contains("InstList: <ZensaVik Public School> of ZensaVik Public School\n", screen);
            Assert.Contains("Priya Nair\nEMP504\n-\nAbsent", screen);
            Assert.Contains("Welcome, HR head!", app.Do("back"));
        }

        [Fact]
        public void TheTrustPicksAnotherInstituteAndSeesItsEmployeesToday()
        {
            using var app = SignedIn("sunil", "HRM");
            Sees(app, "EmployeeAttendanceList: 4 rows");
            app.Do("pick InstList 1");
            var screen = Sees(app, "EmployeeAttendanceList: 1 rows");
            Assert.Contains("InstList: <ZensaVik Junior College>", screen);
            Assert.Contains("Anil Kumar\nEMP505\n", screen);
            Assert.EndsWith(" -\nLate\n", screen);
        }

        [Fact]
        public void TheDashboardShowsTheCollectionsOfThePickedDayByHead()
        {
            using var app = SignedIn("sunil", "Dashboard");
            var screen = Sees(app, "Fees_Collection_Main_Date: Rs. 85000.0");
            Assert.Contains("Fees_Collection_Trasnport_Date: Rs. 4500.0", screen);
            app.Do("date Date " + Day(-1));
            screen = Sees(app, "Fees_Collection_Main_Date: Rs. 10000.0");
            Assert.Contains("Fees_Collection_Misc_Date: Rs. 1000.0", screen);
            Assert.Contains("Fees_Collection_Hostel_Date: Rs. 25000.0", screen);
            Assert.Contains("Fees_Collection_Trasnport_Date: Rs. 0.0", screen);
        }

        [Fact]
        public void TheInstituteTileShowsEachInstitutesCollectionsAndHidesOneWithNone()
        {
            using var app = SignedIn("sunil", "Dashboard");
            app.Do("date Date " + Day(-1));
            Sees(app, "Rs. 10000.0");
            app.Do("tap Institute Wise");
            var screen = Sees(app, "InstituteWiseFinanceSummary: 2 rows");
            Assert.Contains("Header_01: ZensaVik Junior College\nMain Fees Collection\nFees_Collection_Main_Date_Inst: 0.0", screen);
            Assert.Contains("Fees_Collection_Hostel_Date_Inst: 25000.0", screen);
            app.Do("date Date " + Day(-2));
            screen = Sees(app, "InstituteWiseFinanceSummary: 1 rows");
            Assert.Contains("Header_01: ZensaVik Public School\nMain Fees Collection\nFees_Collection_Main_Date_Inst: 5000.0", screen);
        }

        [Fact]
        public void TheAcademicYearTileChartsTheAdmissionsOfThePickedYear()
        {
            using var app = SignedIn("sunil", "Dashboard");
            app.Do("tap Academic Year Wise");
            Assert.Contains("AYList: <2026-27>", Sees(app, "Chart: chart ZPS=5, ZJC=1"));
            app.Do("pick AYList 1");
            var screen = Sees(app, "Chart: chart ZPS=1");
            Assert.Contains("AYList: <2025-26>", screen);
            Assert.DoesNotContain("ZJC=", screen);
        }

        [Fact]
        public void TheIncomeTileShowsIncomeExpensesAndProfitOfThePickedDay()
        {
            using var app = SignedIn("sunil", "Dashboard");
            app.Do("tap Income and Expenses");
            var screen = Sees(app, "Income_FA: 100000.0");
            Assert.Contains("Expense_FA: 20500.0", screen);
            Assert.Contains("Profit: 79500.0", screen);
            app.Do("date Date " + Day(-1));
            screen = Sees(app, "Profit: -28000.0");
            Assert.Contains("Income_FA: 39000.0", screen);
            Assert.Contains("Expense_FA: 67000.0", screen);
        }

        [Fact]
        public void TheTransactionsTileCountsTheRowsOfThePickedDayPerTable()
        {
            using var app = SignedIn("sunil", "Dashboard");
            app.Do("tap Transactions");
            var screen = Sees(app, "lst: 6 rows");
            Assert.Contains("Table_Name: Account Vouchers\nAddCount: 4\nDeleteCount: 0\nCancelCount: 1", screen);
            app.Do("date Date " + Day(-2));
            screen = Sees(app, "DeleteCount: 1");
            Assert.Contains("Table_Name: Fees Receipts\nAddCount: 1\n", screen);
            Assert.Contains("Table_Name: Account Vouchers\nAddCount: 1\nDeleteCount: 1\nCancelCount: 0", screen);
            Assert.Contains("Table_Name: Employee Attendance\nAddCount: 5", screen);
        }
    }
}
