/*
 * Checks the student's screens, and the notice board as seen by a student and by faculty, by
 * driving a signed-in Session through text commands and reading either the screen text or the
 * phone's said lines. The expected rows depend on the picked day, so dates are passed as offsets
 * from today through Session.Day, and the date labels are checked against Shown. Files and
 * meetings may be opened after the command returns, so those checks go through Said, which polls.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace ZensaVik.Tests
{
    /// <summary>The student's screens, and the notice board of every role.</summary>
    public class StudentTests
    {
        /// <summary>
        /// Formats today plus the given number of days as two-digit day, three-letter English month
        /// and four-digit year; the invariant culture keeps the month name the same on any machine,
        /// so -1 gives yesterday's label.
        /// </summary>
        static string Shown(int days) => DateTime.Today.AddDays(days).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

        /// <summary>Waits, with a timeout, until the phone has said a line that ends so.</summary>
        static void Said(Session app, string end)
        {
            // Each pass sends "show", then scans a ToArray snapshot of the said lines for one with
            // this ending. The result of the last scan stays in said, so a line that arrives on
            // the final pass before the 10 second limit still passes instead of failing on the
            // timeout.
            var limit = DateTime.Now.AddSeconds(10);
            bool said;
            while (!(said = app.Phone.Said.ToArray().Any(l => l.EndsWith(end))) && DateTime.Now < limit)
                app.Do("show");
            Assert.True(said, "the phone did not say: ..." + end);
        }

        [Fact]
        public void StudentInformationShowsTheStudentsClassAndDetails()
        {
            using var app = Session.As("asha");
            var screen = app.Step("tap Student Information", "Student_Name: Asha Rao");
            Assert.Contains("Class_Name: Grade 8 - A", screen);
            Assert.Contains("Academic_Year: 2026-27", screen);
            Assert.Contains("Program_Name: Secondary", screen);
            Assert.Contains("BirthDate_Text: 15-Apr-2012", screen);
        }

        [Fact]
        public void AttendanceShowsEachLectureOfThePickedDayWithItsStatus()
        {
            using var app = Session.As("asha");
            // Each row reads start, end, subject, faculty and status; the Mathematics status is N
            // today and A yesterday, and JoiningALiveLectureMarksAttendanceAndOpensTheMeeting
            // expects it to turn P today.
            app.Step("tap Attendance", "AttendanceInfo: 3 rows\n09:00\n09:45\nScience\nNeha Iyer\nP\n10:00\n10:45\nMathematics\nRahul Verma\nN\n");
            var screen = app.Step("date Date " + Session.Day(-1), "AttendanceInfo: 2 rows\n09:00\n09:45\nScience\nNeha Iyer\nP\n10:00\n10:45\nMathematics\nRahul Verma\nA\n");
            Assert.Contains("lblGetTodayDate: " + Shown(-1), screen);
        }

        [Fact]
        public void TimeTableShowsThePickedDayAndTheFirstLectureOfTheNext()
        {
            using var app = Session.As("asha");
            // The chart total is not the row count: today gives 3 rows with Total=2, yesterday 2
            // rows with Total=3. The tomorrow line names the first lecture of the day after the
            // picked one, so it reads Mathematics for today and Science for yesterday.
            var screen = app.Step("tap Time Table", "TimeTableInfo_Student: 3 rows");
            Assert.Contains("First Lecture Tomorrow,Mathematics at 09:00", screen);
            Assert.Contains("chart Total=2", screen);
            screen = app.Step("date Date " + Session.Day(-1), "TimeTableInfo_Student: 2 rows");
            Assert.Contains("lblGetTodayDate: " + Shown(-1), screen);
            Assert.Contains("First Lecture Tomorrow,Science at 09:00", screen);
            Assert.Contains("chart Total=3", screen);
            screen = app.Step("date Date " + Session.Day(10), "TimeTableInfo_Student: 0 rows");
            Assert.Contains("lblGetTodayDate: " + Shown(10), screen);
        }

        [Fact]
        public void PlayPlaysTheRecordedLecturesFile()
        {
            using var app = Session.As("asha");
            var screen = app.Step("tap Online Class Room", "StudentLecture: 3 rows");
            Assert.DoesNotContain("Water cycle", screen);
            app.Do("row StudentLecture 2 Play");
            // The media address is on the local host with a port that is not fixed, so only its
            // start and the lecture file path are matched.
            Assert.Contains(app.Phone.Said, l => l.StartsWith("play http://127.0.0.1:") && l.EndsWith("/Documents/Online_Class_Room_Lecture/MAT8-L20.mp4"));
        }

        [Fact]
        public void QuizAnsweredSkippedAndSubmittedShowsTheSummary()
        {
            using var app = Session.As("asha");
            // Trace: OptionB answers the first question and moves on, Next leaves the second
            // unanswered, and OptionA answers the third. The summary therefore counts 3 questions,
            // 2 attempted and 1 skipped with 2 marks, and shows the first answer as Option 2,
            // Carbon dioxide.
            app.Step("tap Quiz", "QuizList: 2 rows");
            app.Step("row QuizList 0 Start", "Question: Which gas do plants take in for photosynthesis?");
            app.Step("tap OptionB", "Question: Where in the cell does photosynthesis happen?");
            app.Step("tap Next", "Question: What do plants give out at night?");
            app.Do("tap OptionA");
            app.Do("tap Next");
            var screen = app.Step("tap Submit", "Message: Dear Student your Quiz is : Submitted (Marks 2 of 3)");
            Assert.Contains("lblTotalQuestions: 3", screen);
            Assert.Contains("lblAttempted: 2", screen);
            Assert.Contains("lblSkipped: 1", screen);
            Assert.Contains("lblSelectedOption: Option 2\nlblSelectedAnswer: Carbon dioxide", screen);
        }

        [Fact]
        public void OfflineTheQuizSaysItsAnswerQuestionOrSubmitFailed()
        {
            // A new session per button starts each try online at the first question and goes
            // offline just before the tap, so each tap meets the lost connection on its own. The
            // using inside the loop disposes each session before the next. Next gives no answer,
            // so its failure is also checked at Submit.
            foreach (var button in new[] { "OptionB", "OptionC", "OptionD", "Next" })
            {
                using var app = Session.As("asha");
                app.Step("tap Quiz", "QuizList: 2 rows");
                app.Step("row QuizList 0 Start", "Question: Which gas do plants take in for photosynthesis?");
                app.Offline();
                Assert.Matches("Quiz_Status: .+", app.Do("tap " + button));
                if (button == "Next")
                    Assert.Contains("Message: Dear Student, there is an error while submitting your Quiz!", app.Do("tap Submit"));
                app.NothingFailed();
            }
            // Here the connection is lost before the quiz starts, so Start itself must report a
            // status.
            using (var app = Session.As("asha"))
            {
                app.Step("tap Quiz", "QuizList: 2 rows");
                app.Offline();
                Assert.Matches("Quiz_Status: .+", app.Do("row QuizList 0 Start"));
            }
        }

        [Fact]
        public void OfflineTheStudentScreensSaySoAndStayOpen()
        {
            // Notices is opened while online, so the date pick and the download below run on a
            // loaded screen once offline.
            using var app = Session.As("asha");
            app.Step("tap Notices", "NoticeInfo: 3 rows");
            app.Offline();
            Assert.Contains("alert: ERROR! | Dear User, please check your internet connection!", app.Do("date DatePicker " + Session.Day(-1)));
            app.Do("answer OK");
            Assert.Contains("alert: ERROR! | Dear User, the file could not be downloaded!", app.Do("row NoticeInfo 2 Download"));
            app.Do("answer OK");
            // Every step here should raise the connection alert; the last date pick runs on the
            // Attendance screen that the step before it opened.
            foreach (var step in new[] { "tap Notices", "tap Time Table", "tap ZensaVik Meet", "tap Assignment", "tap Online Class Room", "tap Attendance", "date Date " + Session.Day(-1) })
                app.Alerts(step, "ERROR! | Dear User, please check your internet connection!");
            // Fees is the exception: offline it shows an empty list with no alert.
            Assert.Contains("listView_Student_Fees: 0 rows", app.Do("tap Fees"));
            app.NothingFailed();
        }

        [Fact]
        public void StartingASubmittedQuizShowsItsSummary()
        {
            using var app = Session.As("asha");
            app.Step("tap Quiz", "QuizList: 2 rows");
            // Row 1 is already submitted, so Start goes straight to its summary with marks 1 of 2
            // and never shows the StartQuiz screen.
            var screen = app.Step("row QuizList 1 Start", "Message: Dear Student your Quiz is : Submitted (Marks 1 of 2)");
            Assert.Contains("lblAttempted: 2", screen);
            Assert.DoesNotContain("== StartQuiz ==", screen);
        }

        [Fact]
        public void JoiningALiveLectureMarksAttendanceAndOpensTheMeeting()
        {
            using var app = Session.As("asha");
            app.Step("tap ZensaVik Meet", "LiveZensaVikMeet: 2 rows");
            app.Do("row LiveZensaVikMeet 0 Join");
            // The open line is waited for rather than checked at once.
            Said(app, "open https://meet.zensavik.example/MAT8-4004");
            app.Do("back");
            // Mathematics, which AttendanceShowsEachLectureOfThePickedDayWithItsStatus sees as N
            // today, must read P after the join.
            app.Step("tap Attendance", "Mathematics\nRahul Verma\nP\n");
        }

        [Fact]
        public void AssignmentListsTheStudentsAssignmentsWithStatusAndShownComments()
        {
            using var app = Session.As("asha");
            var screen = app.Step("tap Assignment", "lst_Assignments: 6 rows");
            Assert.Contains("My favourite book", screen);
            Assert.Contains("Status: Pending", screen);
            // Only this marked assignment's comment is expected; the comment text checked below
            // must not appear, and the Times tables assignment is left out of the list.
            Assert.Contains("Status: Marked 8 / 10\nFaculty's comments: Neat work; name angle 9 too.", screen);
            Assert.Contains("Status: Marked 17 / 20", screen);
            Assert.DoesNotContain("Check sum 7 with me.", screen);
            Assert.Contains("Status: Not Submitted", screen);
            Assert.DoesNotContain("Times tables", screen);
        }

        [Fact]
        public void NoticesForThePickedDateAndDownloadOpensTheirFiles()
        {
            using var app = Session.As("asha");
            var screen = app.Step("tap Notices", "NoticeInfo: 3 rows");
            Assert.Contains("lbl_Notice_Title: School reopens after the break", screen);
            // Grade 5 picnic and Staff meeting are left out of the student's list, while faculty
            // see Staff meeting in NoticeWithoutFilesTellsTheUserSo.
            Assert.DoesNotContain("Grade 5 picnic", screen);
            Assert.DoesNotContain("Staff meeting", screen);
            app.Do("row NoticeInfo 2 Download");
            // Row 2 opens two files: the test waits for the map, then checks the rules file at
            // once, so that file must have been said by then.
            Said(app, "/Documents/Notices/exhibition-map.png");
            Assert.Contains(app.Phone.Said, l => l.StartsWith("open http://127.0.0.1:") && l.EndsWith("/Documents/Notices/exhibition-rules.pdf"));
            screen = app.Step("date DatePicker " + Session.Day(-1), "NoticeInfo: 2 rows");
            Assert.Contains("Library books due", screen);
        }

        [Fact]
        public void NoticeWithoutFilesTellsTheUserSo()
        {
            using var app = Session.As("neha");
            var screen = app.Step("tap Notices", "Staff meeting");
            Assert.DoesNotContain("Grade 8 science exhibition", screen);
            // Row 1 has no files, so an alert with only OK is expected, and the phone must not
            // open anything.
            app.Step("row NoticeInfo 1 Download", "alert: NO FILE | Dear User, there is NO FILE to DOWNLOAD! | [OK]");
            Assert.DoesNotContain(app.Phone.Said, l => l.StartsWith("open "));
        }
    }
}
