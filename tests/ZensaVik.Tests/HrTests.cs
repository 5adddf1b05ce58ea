using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ZensaVik.Tests
{
    /// <summary>Jobs G1-G6: the employee's HRMS tiles, as Neha (Employee 501).</summary>
    public class HrTests
    {
        static readonly DateTime LastMonth = DateTime.Today.AddMonths(-1);

        static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

        static Session Tile(string tile)
        {
            var app = new Session();
            app.SignIn("neha", "neha@123");
            app.Phone.WaitFor("HRMS");
            app.Do("tap HRMS");
            app.Do(tile);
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
        public void LeavesShowTheBalancesAndAnAppliedLeaveIsListed()
        {
            using var app = Tile("tap Leaves");
            var screen = Sees(app, "Personal work at the bank");
            Assert.Contains("Casual Leave\n8.0\nAssigned\nlblBalanced: 5.0", screen);
            Assert.Equal(2, Regex.Matches(screen, @"\(AddButton: \+\)").Count);
            app.Do("row Carousel_Leave_Type_Info 0 +");
            app.Do("date FromDatePicker " + Day(7));
            app.Do("date ToDatePicker " + Day(9));
            app.Do("type Applicaton_Text_Editor Cousin's wedding");
            app.Do("tap Apply");
            Sees(app, "Leaves Applied!");
            app.Do("answer OK");
            app.Do("back");
            app.Do("tap Leaves");
            Assert.Contains("lblBalanced: 2.0", Sees(app, "Cousin's wedding"));
        }

        [Fact]
        public void ALeaveLongerThanTheBalanceIsRefusedWithTheServersMessage()
        {
            using var app = Tile("tap Leaves");
            Sees(app, "Earned Leave");
            app.Do("row Carousel_Leave_Type_Info 2 +");
            app.Do("date ToDatePicker " + Day(20));
            app.Do("tap Apply");
            Sees(app, "Only 15 days of Earned Leave are left.");
            app.Do("answer OK");
            Assert.Contains("== Apply Leave ==", app.Phone.Screen());
        }

        [Fact]
        public void AttendanceShowsTodayAndTheChosenMonth()
        {
            using var app = Tile("row ModuleDetail 1");
            var screen = Sees(app, "lblStatus: Ontime");
            Assert.Contains("lbl_In_Time: 08:55", screen);
            Assert.Contains("Year_Combobox: <" + DateTime.Today.Year + ">", screen);
            Assert.Contains("Attendance_Grid: " + DateTime.Today.Day + " rows", screen);
            app.Do("pick Year_Combobox " + (DateTime.Today.Year - LastMonth.Year));
            app.Do("pick Month_Combobox " + LastMonth.ToString("MMMM", CultureInfo.InvariantCulture));
            Sees(app, "Attendance_Grid: " + DateTime.DaysInMonth(LastMonth.Year, LastMonth.Month) + " rows");
        }

        [Fact]
        public void CompOffIsAppliedForAWorkedWeeklyOff()
        {
            using var app = Tile("tap Comp. Off");
            Assert.Contains("8.5 Hours", Sees(app, "ListView_Applicable_Comp_Off: 2 rows"));
            app.Do("row ListView_Applicable_Comp_Off 0");
            app.Do("pick LeaveDuration_Picker 2");
            app.Do("type Applicaton_Text_Editor Sports day duty");
            app.Do("tap Apply");
            Sees(app, "Record Saved!");
            app.Do("answer OK");
            app.Do("back");
            app.Do("tap Comp. Off");
            var screen = Sees(app, "ListView_Applied_CompOff_Status: 2 rows");
            Assert.Contains("Sports day duty", screen);
            Assert.Contains("ListView_Applicable_Comp_Off: 1 rows", screen);
        }

        static void FillOd(Session app)
        {
            foreach (var field in new[] { "Purpose", "Organization_Name", "Visited_Person_Name", "Visited_Person_Designation", "Contact_No", "Building_Name", "Street_One", "Street_Two" })
                app.Do("type " + field + "_Entry " + field.Replace('_', ' ') + " given");
        }

        [Fact]
        public void AnOdRequestIsSentAndListed()
        {
            using var app = Tile("tap OD Request");
            Sees(app, "ListView_OD_Applications: 2 rows");
            app.Do("tap +");
            FillOd(app);
            app.Do("date FromDatePicker " + Day(3));
            app.Do("date ToDatePicker " + Day(4));
            app.Do("time FromTime_Picker 09:30");
            app.Do("time ToTime_Picker 16:00");
            app.Do("tap Apply");
            Sees(app, "Record Saved!");
            app.Do("answer OK");
            app.Do("back");
            app.Do("tap OD Request");
            var screen = Sees(app, "ListView_OD_Applications: 3 rows");
            Assert.Contains("lbl_To_Date: to  " + DateTime.Today.AddDays(4).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) + "\n09:30\n-\n16:00\nPurpose given", screen);
        }

        [Fact]
        public void TheOdFormRefusesAnEmptyFieldAndAToDateBeforeTheFromDate()
        {
            using var app = Tile("tap OD Request");
            app.Do("tap +");
            var screen = app.Do("tap Apply");
            Assert.Contains("Purpose Required", screen);
            Assert.Contains("Street Two Required", screen);
            FillOd(app);
            app.Do("type Contact_No_Entry  ");
            app.Do("date FromDatePicker " + Day(5));
            app.Do("date ToDatePicker " + Day(4));
            screen = app.Do("tap Apply");
            Assert.Contains("Contact Number Required", screen);
            Assert.DoesNotContain("Purpose Required", screen);
            Assert.Contains("The To date must not be before the From date", screen);
            Assert.DoesNotContain("alert:", screen);
        }

        [Fact]
        public async Task SalaryAdviceShowsTheReportOfTheChosenMonth()
        {
            using var app = Tile("tap Salary Advice");
            app.Do("pick Year_Combobox " + (DateTime.Today.Year - LastMonth.Year));
            app.Do("pick Month_Combobox " + LastMonth.ToString("MMMM", CultureInfo.InvariantCulture));
            app.Do("tap Show");
            var url = Regex.Match(Sees(app, "WebView: web http"), @"WebView: web (\S+)").Groups[1].Value;
            Assert.Contains("ReportName=RPT_Payroll_Salary_Advice_Self&ParameterList=Inst_ID=1,Month=" + LastMonth.ToString("MMMM", CultureInfo.InvariantCulture), url);
            Assert.Contains("Net pay: 44960.00", await new HttpClient().GetStringAsync(url));
        }

        [Fact]
        public void SalaryCertificateFindsThePayslipOrSaysThereIsNone()
        {
            using var app = Tile("tap Salary Certificate");
            app.Do("tap Show");
            Sees(app, "Message: No data found for " + DateTime.Today.ToString("MMMM yyyy", CultureInfo.InvariantCulture));
            app.Do("pick Year_Combobox " + (DateTime.Today.Year - LastMonth.Year));
            app.Do("pick Month_Combobox " + LastMonth.ToString("MMMM", CultureInfo.InvariantCulture));
            app.Do("tap Show");
            Assert.DoesNotContain("No data found", Sees(app, "ReportName=RPT_Payroll_PaySlip_Certificate&ParameterList=Inst_ID=1,PaySlip_ID=1,HR_Leave_Year_ID=1,Employee_ID=501"));
        }
    }
}
