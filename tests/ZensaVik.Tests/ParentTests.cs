/*
 * Drives the parent screens as ravi, whose two children are switched with StudentComboList index 0
 * for Asha and 1 for Karan. Each test checks the first child's view, then picks the second and
 * checks that the data follows the pick. Expected dates, times and attendance text are built from
 * today with the current culture's formats. Month keeps only the marks that fall in the current
 * month, matching what the calendar and the pie chart show.
 */
using System;
using System.Linq;
using Xunit;

namespace ZensaVik.Tests
{
    /// <summary>The parent's screens for the two children, Asha (Grade 8 - A) and Karan (Grade 5 - B).</summary>
    public class ParentTests
    {
        /// <summary>The marks (days from today, status) that fall in this month, as the calendar and the pie show them.</summary>
        static (string Calendar, string Chart) Month(params (int Days, string Status)[] marks)
        {
            // Marks outside this month are dropped, so on the 1st a mark at -1 day falls in last
            // month and is left out.
            var shown = marks.Where(m => DateTime.Today.AddDays(m.Days).Month == DateTime.Today.Month).ToList();
            return (string.Join(", ", shown.Select(m => Session.Day(m.Days) + " " + m.Status)),
                string.Join(", ", shown.GroupBy(m => m.Status).Select(g => g.Key + "=" + g.Count())));
        }

        [Fact]
        public void StudentInformationShowsACardForEachChild()
        {
            using var app = Session.As("ravi");
            var screen = app.Step("tap Student Information", "ChildrenInfo: 2 rows");
            Assert.Contains("Asha Rao\nGR1001\nClass\nGrade 8 - A\n", screen);
            // The birth date uses ToLongDateString, so the expected text follows the culture the
            // tests run under.
            Assert.Contains("Karan Rao\nGR1002\nClass\nGrade 5 - B\nRoll Number\n5B-07\nMobile Number\n9820001002\nEmail ID\nkaran@zensavik.example\nDate of Birth\n"
                + new DateTime(2015, 9, 2).ToLongDateString(), screen);
        }

        [Fact]
        public void AttendanceShowsThePickedChildsMonth()
        {
            using var app = Session.As("ravi");
            var asha = Month((-1, "PRESENT"), (-1, "ABSENT"), (0, "PRESENT"));
            // The trailing "\n" makes the calendar line match in full, so a line with extra marks
            // would not pass.
            var screen = app.Step("tap Attendance", "SudentAttendanceCaledar: calendar " + asha.Calendar + "\n");
            Assert.Contains("piechart: chart " + asha.Chart + "\n", screen);
            var karan = Month((-1, "PRESENT"), (0, "ABSENT"));
            screen = app.Step("pick StudentComboList 1", "SudentAttendanceCaledar: calendar " + karan.Calendar + "\n");
            Assert.Contains("StudentComboList: <Karan Rao>", screen);
            Assert.Contains("piechart: chart " + karan.Chart + "\n", screen);
        }

        [Fact]
        public void FeesShowThePickedChildsPaymentsTotalPaidAndBalance()
        {
            using var app = Session.As("ravi");
            app.Step("tap Fees", "Fees_Paid_Till_Date: ₹25,500.00");
            // Picking Karan changes the total paid from ₹25,500.00 to ₹21,000.00.
            var screen = app.Step("pick StudentComboList 1", "Fees_Paid_Till_Date: ₹21,000.00");
            Assert.Contains("TotalBalance: ₹20,000.00", screen);
            Assert.Contains("FeesDateCV: 3 rows", screen);
            // The first payment after the balance is yesterday's ₹1,000.00 in cash, with the date
            // in the current culture's "dd MMM yyyy".
            Assert.Contains("TotalBalance: ₹20,000.00\n" + DateTime.Today.AddDays(-1).ToString("dd MMM yyyy") + "\n₹1,000.00\nCash\n", screen);
        }

        [Fact]
        public void TimeTableShowsTheChildrensLecturesToday()
        {
            using var app = Session.As("ravi");
            var screen = app.Step("tap Time Table", "TimeTableInfo_Parent: 5 rows");
            // Builds one timetable card. Each lecture lasts 45 minutes from today at the given
            // hour, so hour 9 gives 9:00 to 9:45 in long time form.
            string Lecture(string cls, string subject, string teacher, int hour) =>
                cls + "\n" + DateTime.Today.ToLongDateString() + "\nSubject\nFaculty\nFrom Time\nTo Time\n" + subject + "\n" + teacher + "\n"
                + DateTime.Today.AddHours(hour).ToLongTimeString() + "\n" + DateTime.Today.AddHours(hour).AddMinutes(45).ToLongTimeString() + "\n";
            // Karan's Grade 5 lecture comes before Asha's at the same 9 o'clock, and together they
            // are the first two cards.
            Assert.Contains("TimeTableInfo_Parent: 5 rows\n" + Lecture("Grade 5 - B", "Mathematics", "Rahul Verma", 9) + Lecture("Grade 8 - A", "Science", "Neha Iyer", 9), screen);
            Assert.Contains(Lecture("Grade 8 - A", "English", "Neha Iyer", 11), screen);
        }

        [Fact]
        public void DiaryShowsTheCoordinatorAndTheThreadAndSends()
        {
            using var app = Session.As("ravi");
            var screen = app.Step("tap Student's Diary", "HistoricMessages: 2 rows");
            Assert.Contains("ClasCoordinatorComboList: <Neha Iyer>", screen);
            // Picking Karan switches the coordinator to Rahul Verma and shows an empty thread.
            screen = app.Step("pick StudentComboList 1", "ClasCoordinatorComboList: <Rahul Verma>");
            Assert.Contains("HistoricMessages: 0 rows", screen);
            app.Do("type Message Karan will be late tomorrow.");
            screen = app.Step("tap Send", "HistoricMessages: 1 rows\nRavi Rao\nRahul Verma\n");
            Assert.Contains("Karan will be late tomorrow.\nMessage: []", screen);
            // Switching back to Asha still shows her 2 messages, so the new message went only to
            // Karan's thread.
            app.Step("pick StudentComboList 0", "HistoricMessages: 2 rows");
        }

        [Fact]
        public void ADiaryWithNoChildInTheYearOpensEmpty()
        {
            // A bare Session is used instead of As, so the year is picked before signing in, and
            // Sees waits for LogOut the same way As does.
            using var app = new Session();
            app.Do("pick AY_Picker 2025-26");
            app.SignIn("ravi", "ravi@123");
            app.Sees("LogOut");
            // With no child in that year the combo has nothing chosen and no choices.
            Assert.Contains("StudentComboList: <> of \n", app.Do("tap Student's Diary"));
            app.NothingFailed();
        }

        [Fact]
        public void OfflineTheParentScreensSaySoAndStayOpen()
        {
            using var app = Session.As("ravi");
            app.Step("tap Student's Diary", "HistoricMessages: 2 rows");
            app.Offline();
            app.Do("type Message Asha will be late tomorrow.");
            // The unsent message stays in the entry after the alert.
            Assert.Contains("Message: [Asha will be late tomorrow.]", app.Alerts("tap Send", "ERROR! | Dear User, please check your internet connection!"));
            foreach (var item in new[] { "Student Information", "Attendance", "Fees", "Time Table", "Assignment", "Examination" })
                app.Alerts("tap " + item, "ERROR! | Dear User, please check your internet connection!");
            app.NothingFailed();
        }

        [Fact]
        public void AssignmentListsThePickedChildsAssignments()
        {
            using var app = Session.As("ravi");
            app.Step("tap Assignment", "lst_Assignments: 6 rows");
            var screen = app.Step("pick StudentComboList 1", "lst_Assignments: 2 rows");
            Assert.Contains("Times tables\nHomework\nRahul Verma\n", screen);
            Assert.Contains("Status: Submitted", screen);
            Assert.Contains("Water in our homes\nProject\nNeha Iyer\n", screen);
            Assert.Contains("Status: Not Submitted", screen);
            Assert.DoesNotContain("Linear equations", screen);
        }

        [Fact]
        public void ExaminationListsThePublishedResultsAndViewOpensTheReport()
        {
            using var app = Session.As("ravi");
            var screen = app.Step("tap Examination", "ResultParentRole: 3 rows");
            Assert.Contains("Result: Results 2026-27", screen);
            Assert.Contains("Mathematics\nStudent Name\n:\nKaran Rao\nGR No.\n:\nGR1002\n(View)", screen);
            Assert.DoesNotContain("Environmental Studies", screen);
            app.Do("row ResultParentRole 2 View");
            // Single requires exactly one "open " line from the phone, and Substring(5) removes
            // that prefix to leave the URL.
            var open = app.Phone.Said.ToArray().Single(l => l.StartsWith("open ")).Substring(5);
            Assert.EndsWith("/ReportViewer/ViewReport?ReportName=RPT_Exam_Result_Student&ParameterList=Exam_Result_Display_ID=1103,Student_ID=1002", open);
        }
    }
}
