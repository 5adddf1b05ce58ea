using System;
using System.Globalization;
using Xunit;

namespace ZensaVik.Tests
{
    /// <summary>Jobs C1-C8: the student's screens, and the notice board of every role.</summary>
    public class StudentTests
    {
        static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

        static string Shown(int days) => DateTime.Today.AddDays(days).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

        static Session Asha()
        {
            var app = new Session();
            app.SignIn("asha", "asha@123");
            return app;
        }

        [Fact]
        public void StudentInformationShowsTheStudentsClassAndDetails()
        {
            using var app = Asha();
            var screen = app.Do("tap Student Information");
            Assert.Contains("Student_Name: Asha Rao", screen);
            Assert.Contains("Class_Name: Grade 8 - A", screen);
            Assert.Contains("Academic_Year: 2026-27", screen);
            Assert.Contains("Program_Name: Secondary", screen);
            Assert.Contains("BirthDate_Text: 15-Apr-2012", screen);
        }

        [Fact]
        public void AttendanceShowsEachLectureOfThePickedDayWithItsStatus()
        {
            using var app = Asha();
            var screen = app.Do("tap Attendance");
            Assert.Contains("AttendanceInfo: 3 rows\n09:00\n09:45\nScience\nNeha Iyer\nP\n10:00\n10:45\nMathematics\nRahul Verma\nN\n", screen.Replace("\r", ""));
            screen = app.Do("date Date " + Day(-1));
            Assert.Contains("lblGetTodayDate: " + Shown(-1), screen);
            Assert.Contains("AttendanceInfo: 2 rows\n09:00\n09:45\nScience\nNeha Iyer\nP\n10:00\n10:45\nMathematics\nRahul Verma\nA\n", screen.Replace("\r", ""));
        }

        [Fact]
        public void TimeTableShowsThePickedDayAndTheFirstLectureOfTheNext()
        {
            using var app = Asha();
            var screen = app.Do("tap Time Table");
            Assert.Contains("TimeTableInfo_Student: 3 rows", screen);
            Assert.Contains("First Lecture Tomorrow,Mathematics at 09:00", screen);
            Assert.Contains("chart Total=2", screen);
            screen = app.Do("date Date " + Day(-1));
            Assert.Contains("lblGetTodayDate: " + Shown(-1), screen);
            Assert.Contains("TimeTableInfo_Student: 2 rows", screen);
            Assert.Contains("First Lecture Tomorrow,Science at 09:00", screen);
            Assert.Contains("chart Total=3", screen);
        }

        [Fact]
        public void PlayPlaysTheRecordedLecturesFile()
        {
            using var app = Asha();
            var screen = app.Do("tap Online Class Room");
            Assert.Contains("StudentLecture: 3 rows", screen);
            Assert.DoesNotContain("Water cycle", screen);
            app.Do("row StudentLecture 2 Play");
            Assert.Contains(app.Phone.Said, l => l.StartsWith("play http://127.0.0.1:") && l.EndsWith("/Documents/Online_Class_Room_Lecture/MAT8-L20.mp4"));
        }

        [Fact]
        public void QuizAnsweredSkippedAndSubmittedShowsTheSummary()
        {
            using var app = Asha();
            var screen = app.Do("tap Quiz");
            Assert.Contains("QuizList: 2 rows", screen);
            screen = app.Do("row QuizList 0 Start");
            Assert.Contains("Question: Which gas do plants take in for photosynthesis?", screen);
            screen = app.Do("tap OptionB");
            Assert.Contains("Question: Where in the cell does photosynthesis happen?", screen);
            screen = app.Do("tap Next");
            Assert.Contains("Question: What do plants give out at night?", screen);
            screen = app.Do("tap Submit");
            Assert.Contains("Message: Dear Student your Quiz is : Submitted (Marks 1 of 3)", screen);
            Assert.Contains("lblTotalQuestions: 3", screen);
            Assert.Contains("lblAttempted: 1", screen);
            Assert.Contains("lblSkipped: 2", screen);
            Assert.Contains("lblSelectedOption: Option 2\nlblSelectedAnswer: Carbon dioxide", screen.Replace("\r", ""));
        }

        [Fact]
        public void StartingASubmittedQuizShowsItsSummary()
        {
            using var app = Asha();
            app.Do("tap Quiz");
            var screen = app.Do("row QuizList 1 Start");
            Assert.Contains("Message: Dear Student your Quiz is : Submitted (Marks 1 of 2)", screen);
            Assert.Contains("lblAttempted: 2", screen);
            Assert.DoesNotContain("== StartQuiz ==", screen);
        }

        [Fact]
        public void JoiningALiveLectureMarksAttendanceAndOpensTheMeeting()
        {
            using var app = Asha();
            var screen = app.Do("tap ZensaVik Meet");
            Assert.Contains("LiveZensaVikMeet: 2 rows", screen);
            app.Do("row LiveZensaVikMeet 0 Join");
            Assert.Contains("open https://meet.zensavik.example/MAT8-4004", app.Phone.Said);
            app.Do("back");
            screen = app.Do("tap Attendance");
            Assert.Contains("Mathematics\nRahul Verma\nP\n", screen.Replace("\r", ""));
        }

        [Fact]
        public void AssignmentListsTheStudentsAssignmentsWithStatusAndShownComments()
        {
            using var app = Asha();
            var screen = app.Do("tap Assignment");
            Assert.Contains("lst_Assignments: 4 rows", screen);
            Assert.Contains("My favourite book", screen);
            Assert.Contains("Status: Pending", screen);
            Assert.Contains("Status: Marked 8 / 10\nFaculty's comments: Neat work; label the vacuole too.", screen.Replace("\r", ""));
            Assert.Contains("Status: Marked 17 / 20", screen);
            Assert.DoesNotContain("Check sum 7 with me.", screen);
            Assert.Contains("Status: Not Submitted", screen);
            Assert.DoesNotContain("Times tables", screen);
        }

        [Fact]
        public void NoticesForThePickedDateAndDownloadOpensTheirFiles()
        {
            using var app = Asha();
            var screen = app.Do("tap Notices");
            Assert.Contains("lbl_Notice_Title: School reopens after the break", screen);
            Assert.Contains("NoticeInfo: 3 rows", screen);
            Assert.DoesNotContain("Grade 5 picnic", screen);
            Assert.DoesNotContain("Staff meeting", screen);
            app.Do("row NoticeInfo 2 Download");
            Assert.Contains(app.Phone.Said, l => l.StartsWith("open http://127.0.0.1:") && l.EndsWith("/Documents/Notices/exhibition-rules.pdf"));
            Assert.Contains(app.Phone.Said, l => l.EndsWith("/Documents/Notices/exhibition-map.png"));
            screen = app.Do("date DatePicker " + Day(-1));
            Assert.Contains("NoticeInfo: 2 rows", screen);
            Assert.Contains("Library books due", screen);
        }

        [Fact]
        public void NoticeWithoutFilesTellsTheUserSo()
        {
            using var app = new Session();
            app.SignIn("neha", "neha@123");
            var screen = app.Do("tap Notices");
            Assert.Contains("Staff meeting", screen);
            Assert.DoesNotContain("Grade 8 science exhibition", screen);
            screen = app.Do("row NoticeInfo 1 Download");
            Assert.Contains("alert: NO FILE | Dear User, there is NO FILE to DOWNLOAD! | [OK]", screen);
            Assert.DoesNotContain(app.Phone.Said, l => l.StartsWith("open "));
        }
    }
}
