/*
 * Drives the HRMS tiles as neha: leaves, attendance, comp-off, OD requests and the salary reports.
 * Tile signs in, opens HRMS and taps one tile, and each test then works on that page with Do and
 * Sees. Dates are built from today, so expected row counts and month names follow the day the
 * tests run. LastMonth supplies the year and month picks for the screens that show a chosen month.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace ZensaVik.Tests
{
    /// <summary>The employee's HRMS tiles, as Neha (Employee 501).</summary>
    public class HrTests
    {
        /// <summary>
        /// Computed once when the type loads, and shared by the month-picking tests.
        /// </summary>
        static readonly DateTime LastMonth = DateTime.Today.AddMonths(-1);

        static Session Tile(string tile)
        {
            var app = Session.As("neha");
            app.Do("tap HRMS");
            app.Do(tile);
            return app;
        }

        [Fact]
        public void LeavesShowTheBalancesAndAnAppliedLeaveIsListed()
        {
            using var app = Tile("tap Leaves");
            var screen = app.Sees("Personal work at the bank");
            // Casual Leave starts with 8.0 assigned and 5.0 left, and there are exactly two add
            // buttons.
            Assert.Contains("Casual Leave\n8.0\nAssigned\nlblBalanced: 5.0", screen);
            Assert.Equal(2, Regex.Matches(screen, @"\(AddButton: \+\)").Count);
            app.Do("row Carousel_Leave_Type_Info 0 +");
            // The leave covers days 7 to 9 ahead, three days counted inclusively.
            app.Do("date FromDatePicker " + Session.Day(7));
            app.Do("date ToDatePicker " + Session.Day(9));
            app.Do("type Applicaton_Text_Editor Cousin's wedding");
            app.Do("tap Apply");
            app.Sees("Leaves Applied!");
            app.Do("answer OK");
            app.Do("back");
            app.Do("tap Leaves");
            // Once the leave is listed, the balance must fall from 5.0 to 2.0, that is 5 minus the
            // 3 days.
            Assert.Contains("lblBalanced: 2.0", app.Sees("Cousin's wedding"));
        }

        [Fact]
        public void OfflineTheHrScreensSaySoAndStayOpen()
        {
            using var app = Tile("tap Leaves");
            app.Sees("Earned Leave");
            app.Do("row Carousel_Leave_Type_Info 0 +");
            app.Offline();
            // After its alert is answered, the form must still be open.
            Assert.Contains("== Apply Leave ==", app.Alerts("tap Apply", "ERROR! | Dear User, please check your internet connection!"));
            app.Do("back");
            // Two backs leave the form and the Leaves page, so the loop starts from the tiles.
            app.Do("back");
            foreach (var tile in new[] { "tap Leaves", "row ModuleDetail 1", "tap Comp. Off", "tap OD Request" })
            {
                app.Alerts(tile, "ERROR! | Dear User, please check your internet connection!");
                // Each offline tile is left again, so the next tap starts from the tiles.
                app.Do("back");
            }
            app.NothingFailed();
        }

        [Fact]
        public void ALeaveLongerThanTheBalanceIsRefusedWithTheServersMessage()
        {
            using var app = Tile("tap Leaves");
            app.Sees("Earned Leave");
            app.Do("row Carousel_Leave_Type_Info 2 +");
            // Only the To date is set, 20 days ahead. The alert text comes from the server's
            // reply, and the form must stay open after OK.
            app.Do("date ToDatePicker " + Session.Day(20));
            app.Do("tap Apply");
            app.Sees("Only 15 days of Earned Leave are left.");
            app.Do("answer OK");
            Assert.Contains("== Apply Leave ==", app.Phone.Screen());
        }

        [Fact]
        public void AttendanceShowsTodayAndTheChosenMonth()
        {
            using var app = Tile("row ModuleDetail 1");
            var screen = app.Sees("lblStatus: Ontime");
            Assert.Contains("lbl_In_Time: 08:55", screen);
            Assert.Contains("Year_Combobox: <" + DateTime.Today.Year + ">", screen);
            // One grid row per day so far this month, so on the 12th there are 12 rows.
            Assert.Contains("Attendance_Grid: " + DateTime.Today.Day + " rows", screen);
            // The pick value is this year minus last month's year: 0 from February to December and
            // 1 in January.
            app.Do("pick Year_Combobox " + (DateTime.Today.Year - LastMonth.Year));
            app.Do("pick Month_Combobox " + LastMonth.ToString("MMMM", CultureInfo.InvariantCulture));
            // A whole past month shows every day, so 31 rows if last month was March.
            app.Sees("Attendance_Grid: " + DateTime.DaysInMonth(LastMonth.Year, LastMonth.Month) + " rows");
        }

        [Fact]
        public void CompOffIsAppliedForAWorkedWeeklyOff()
        {
            using var app = Tile("tap Comp. Off");
            Assert.Contains("8.5 Hours", app.Sees("ListView_Applicable_Comp_Off: 2 rows"));
            app.Do("row ListView_Applicable_Comp_Off 0");
            app.Do("pick LeaveDuration_Picker 2");
            app.Do("type Applicaton_Text_Editor Sports day duty");
            app.Do("tap Apply");
            app.Sees("Record Saved!");
            app.Do("answer OK");
            app.Do("back");
            app.Do("tap Comp. Off");
            var screen = app.Sees("ListView_Applied_CompOff_Status: 2 rows");
            Assert.Contains("Sports day duty", screen);
            // Applying row 0 moves it across: applied entries rise to 2 and applicable ones drop
            // to 1.
            Assert.Contains("ListView_Applicable_Comp_Off: 1 rows", screen);
        }

        /// <summary>
        /// Fills every field with its own name plus " given", so Contact_No_Entry gets "Contact No
        /// given".
        /// </summary>
        static void FillOd(Session app)
        {
            foreach (var field in new[] { "Purpose", "Organization_Name", "Visited_Person_Name", "Visited_Person_Designation", "Contact_No", "Building_Name", "Street_One", "Street_Two" })
                app.Do("type " + field + "_Entry " + field.Replace('_', ' ') + " given");
        }

        [Fact]
        public void AnOdRequestIsSentAndListed()
        {
            using var app = Tile("tap OD Request");
            app.Sees("ListView_OD_Applications: 2 rows");
            app.Do("tap +");
            FillOd(app);
            app.Do("date FromDatePicker " + Session.Day(3));
            app.Do("date ToDatePicker " + Session.Day(4));
            app.Do("time FromTime_Picker 09:30");
            app.Do("time ToTime_Picker 16:00");
            app.Do("tap Apply");
            app.Sees("Record Saved!");
            app.Do("answer OK");
            app.Do("back");
            app.Do("tap OD Request");
            var screen = app.Sees("ListView_OD_Applications: 3 rows");
            // The new entry shows the To date in dd-MMM-yyyy form with the invariant culture, then
            // both times and the purpose.
            Assert.Contains("lbl_To_Date: to  " + DateTime.Today.AddDays(4).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) + "\n09:30\n-\n16:00\nPurpose given", screen);
        }

        [Fact]
        public void TheOdFormRefusesAnEmptyFieldAndAToDateBeforeTheFromDate()
        {
            using var app = Tile("tap OD Request");
            app.Do("tap +");
            // Submitting the empty form must list each missing field.
            var screen = app.Do("tap Apply");
            Assert.Contains("Purpose Required", screen);
            Assert.Contains("Street Two Required", screen);
            FillOd(app);
            // Whitespace replaces the contact number, so only that field must be reported as
            // missing among the filled ones.
            app.Do("type Contact_No_Entry  ");
            app.Do("date FromDatePicker " + Session.Day(5));
            app.Do("date ToDatePicker " + Session.Day(4));
            screen = app.Do("tap Apply");
            Assert.Contains("Contact Number Required", screen);
            Assert.DoesNotContain("Purpose Required", screen);
            Assert.Contains("The To date must not be before the From date", screen);
            // These checks stay on the form and raise no alert.
            Assert.DoesNotContain("alert:", screen);
        }

        [Fact]
        public void SalaryAdviceShowsTheReportOfTheChosenMonth()
        {
            using var app = Tile("tap Salary Advice");
            app.Do("pick Year_Combobox " + (DateTime.Today.Year - LastMonth.Year));
            app.Do("pick Month_Combobox " + LastMonth.ToString("MMMM", CultureInfo.InvariantCulture));
            app.Do("tap Show");
            // The URL is the first run of non-space characters after "WebView: web ".
            var url = Regex.Match(app.Sees("WebView: web http"), @"WebView: web (\S+)").Groups[1].Value;
            Assert.Contains("ReportName=RPT_Payroll_Salary_Advice_Self&ParameterList=Inst_ID=1,Month=" + LastMonth.ToString("MMMM", CultureInfo.InvariantCulture), url);
        }

        [Fact]
        public void SalaryCertificateFindsThePayslipOrSaysThereIsNone()
        {
            using var app = Tile("tap Salary Certificate");
            app.Do("tap Show");
            // The default month is the current one, which has no payslip yet.
            app.Sees("Message: No data found for " + DateTime.Today.ToString("MMMM yyyy", CultureInfo.InvariantCulture));
            app.Do("pick Year_Combobox " + (DateTime.Today.Year - LastMonth.Year));
            app.Do("pick Month_Combobox " + LastMonth.ToString("MMMM", CultureInfo.InvariantCulture));
            app.Do("tap Show");
            Assert.DoesNotContain("No data found", app.Sees("ReportName=RPT_Payroll_PaySlip_Certificate&ParameterList=Inst_ID=1,PaySlip_ID=1,HR_Leave_Year_ID=1,Employee_ID=501"));
        }
    }
}
