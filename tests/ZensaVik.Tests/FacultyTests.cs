/*
 * Drives the faculty screens end to end through text commands, mostly as neha, with ravi and
 * vikram used for raising tickets. Each test gets its own server and phone from Session.As, sends
 * commands with Do or Step, and checks the screen text that comes back. Step waits until its
 * second argument appears, so that text is both the point the test waits for and an assertion. The
 * offline tests call Offline to stop the server partway through. They then check that each screen
 * shows its error alert and that NothingFailed finds no escaped exception.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace ZensaVik.Tests
{
    /// <summary>The faculty employee's screens, and support tickets for every role but Student.</summary>
    public class FacultyTests
    {
        [Fact]
        public void ClassInformationListsTheSubjectsAndClassesSheTeaches()
        {
            // Subjects are matched by code plus the trailing " |" separator, so "#EVS5" cannot
            // pass by matching the start of some longer code.
            using var app = Session.As("neha");
            var screen = app.Step("tap Class Information", "Subjects_ListView: 3 rows");
            Assert.Contains("#EVS5 |", screen);
            Assert.Contains("Grade 5 - B", screen);
            Assert.DoesNotContain("Mathematics", screen);
            // Logging out leads back to the screen with AY_Picker, and the year has to be picked
            // before signing in again for the change to take effect.
            app.Step("tap LogOut", "AY_Picker");
            app.Do("pick AY_Picker 2025-26");
            app.SignIn("neha", "neha@123");
            // Waits for the year label so the next list is read only after the switch.
            app.Sees("(2025-26)");
            // For the same teacher in the other year the list has 2 rows and no EVS5, which shows
            // the subjects are scoped by year.
            screen = app.Step("tap Class Information", "Subjects_ListView: 2 rows");
            Assert.Contains("#SCI8 |", screen);
            Assert.Contains("#ENG8 |", screen);
            Assert.DoesNotContain("EVS5", screen);
        }

        [Fact]
        public void TimeTableShowsHerLecturesOfThePickedDay()
        {
            using var app = Session.As("neha");
            app.Step("tap Time Table", "TimeTableInfo_Faculty: 3 rows");
            // Moving from the default day to tomorrow (Day(1)) must shrink the list from 3 rows to
            // 2.
            var screen = app.Step("date Date " + Session.Day(1), "TimeTableInfo_Faculty: 2 rows");
            Assert.Contains("EVS5", screen);
            Assert.Contains("10:00 - 10:45", screen);
            Assert.DoesNotContain("ENG8", screen);
        }

        [Fact]
        public void MarkingAbsenteesTurnsThePendingLectureDone()
        {
            using var app = Session.As("neha");
            var screen = app.Step("tap Attendance", "lbl_Status: Done");
            // Exactly one lecture starts as Done, so the count of 2 checked later shows that one
            // lecture changed.
            Assert.Single(Regex.Matches(screen, "lbl_Status: Done"));
            // Row 1 is the pending lecture, and the step waits for a student name to show that the
            // class list loaded.
            screen = app.Step("row TimeTableInfo_Faculty 1", "Meera Das");
            Assert.Contains("lblHeading: Environmental Studies", screen);
            Assert.Contains("Meera Das", screen);
            // Ticks the absent box in the second student's row (index 1).
            app.Do("row list_Students 1 IsAbsent_CheckBox");
            Assert.Contains("Attendance saved successfully.", app.Step("tap Submit", "alert:"));
            app.Do("answer OK");
            app.Do("tap Date_PickerButton");
            // Picking today's date again reloads the list, and the step waits for the new
            // percentage before it counts the Done labels.
            screen = app.Step("date DatePicker " + Session.Day(0), "lblPercentage: 50%");
            Assert.Equal(2, Regex.Matches(screen, "lbl_Status: Done").Count);
            Assert.Contains("lblPercentage: 50%", screen);
        }

        [Fact]
        public void ADoneLectureDoesNotOpenAgain()
        {
            using var app = Session.As("neha");
            app.Step("tap Attendance", "lbl_Status: Done");
            // Do is used instead of Step because nothing new should appear: tapping the Done
            // lecture in row 0 must not open the attendance page.
            var screen = app.Do("row TimeTableInfo_Faculty 0");
            Assert.DoesNotContain("Lecture Wise Attendance", screen);
        }

        [Fact]
        public void SavedMarksShowOnTheSubmission()
        {
            using var app = Session.As("neha");
            Assert.Contains("Submitted by 2/3", app.Step("tap Assignment", "lst_Assignments: 3 rows"));
            // The search narrows the 3 assignments to the single one matching "homework".
            Assert.Contains("lst_Assignments: 1 rows", app.Do("type txtAssignments_Search homework"));
            app.Step("row lst_Assignments 0", "Submitted_Assignments_ListView: 2 rows");
            // Row 0 of the two submissions belongs to Diya Menon.
            Assert.Contains("== Diya Menon ==", app.Do("row Submitted_Assignments_ListView 0"));
            app.Do("type Marks_Entry 18");
            Assert.Contains("Record Saved!", app.Step("tap Save", "alert:"));
            app.Do("answer OK");
            app.Do("back");
            // The list is reopened without the filter, where the same assignment sits at row 1,
            // and its marks label must read 18.
            app.Step("tap Assignment", "lst_Assignments: 3 rows");
            app.Step("row lst_Assignments 1", "lbl_Marks_Obtained: 18");
        }

        [Fact]
        public void OfflineTheFacultyScreensSaySoAndStayOpen()
        {
            using var app = Session.As("neha");
            app.Step("tap Attendance", "lbl_Status: Done");
            // The pending lecture is opened while the server still answers, so the form is loaded
            // before going offline.
            app.Step("row TimeTableInfo_Faculty 1", "Meera Das");
            // From here on every request the app sends gets no answer.
            app.Offline();
            Assert.Contains("Attendance could not be saved.", app.Step("tap Submit", "alert:"));
            app.Do("answer OK");
            // Alerts answers every alert, so the next command starts from a screen with no alert
            // open.
            app.Alerts("tap Attendance", "ERROR! | Dear User, please check your internet connection!");
            app.Do("tap Date_PickerButton");
            // Both date picks and tab taps must each show the connection alert.
            foreach (var step in new[] { "date DatePicker " + Session.Day(1), "tap Time Table", "date Date " + Session.Day(1),
                "tap Assignment", "tap Session Planning", "tap Student's Diary" })
                app.Alerts(step, "ERROR! | Dear User, please check your internet connection!");
            app.NothingFailed();
        }

        [Fact]
        public void OfflineAMarkIsNotSavedAndStaysOnItsPage()
        {
            // Two sessions are used because the first one's server is stopped for good. The second
            // needs a live server to reach the marks form before going offline.
            using (var app = Session.As("neha"))
            {
                app.Step("tap Assignment", "lst_Assignments: 3 rows");
                app.Offline();
                // Opening an assignment's submissions while offline must show an error alert
                // instead of the page.
                Assert.Contains("alert: ERROR!", app.Do("row lst_Assignments 1"));
                app.NothingFailed();
            }
            using (var app = Session.As("neha"))
            {
                app.Step("tap Assignment", "lst_Assignments: 3 rows");
                app.Step("row lst_Assignments 1", "Submitted_Assignments_ListView: 2 rows");
                app.Do("row Submitted_Assignments_ListView 0");
                app.Do("type Marks_Entry 18");
                app.Offline();
                var screen = app.Step("tap Save", "alert:");
                Assert.Contains("Failed to save the record!", screen);
                // The failed save keeps the typed 18 in the entry, shown as "[18]".
                Assert.Contains("Marks_Entry: [18]", screen);
                app.NothingFailed();
            }
        }

        [Fact]
        public void MarksThatAreNoNumberAreNotSaved()
        {
            using var app = Session.As("neha");
            app.Step("tap Assignment", "lst_Assignments: 3 rows");
            app.Step("row lst_Assignments 1", "Submitted_Assignments_ListView: 2 rows");
            app.Do("row Submitted_Assignments_ListView 0");
            // A mark that is not a number must fail to save and leave Diya Menon's submission on
            // screen.
            app.Do("type Marks_Entry ten");
            var screen = app.Step("tap Save", "alert:");
            Assert.Contains("Failed to save the record!", screen);
            Assert.Contains("== Diya Menon ==", screen);
        }

        [Fact]
        public void SessionPlansAreListedAndSearched()
        {
            using var app = Session.As("neha");
            var screen = app.Step("tap Session Planning", "lst_SessionPlans: 3 rows");
            Assert.Contains("Employee_Name: Faculty : Neha Iyer", screen);
            Assert.Contains("lst_SessionPlans: 3 rows", screen);
            screen = app.Do("type txtAssignments_Search water");
            Assert.Contains("lst_SessionPlans: 1 rows", screen);
            Assert.Contains("Lists ways to save water", screen);
            // Typing an empty search restores all 3 plans.
            Assert.Contains("lst_SessionPlans: 3 rows", app.Do("type txtAssignments_Search"));
        }

        [Fact]
        public void AMessageToAStudentsGuardianJoinsTheThread()
        {
            using var app = Session.As("neha");
            // The diary opens on the first student, Asha Rao, with her 2 messages. The combo text
            // shows the chosen item in angle brackets, then "of" and every choice.
            Assert.Contains("StudentComboList: <Asha Rao> of Asha Rao | Diya Menon | Arjun Nair", app.Step("tap Student's Diary", "HistoricMessages: 2 rows"));
            // Index 1 is Diya Menon, whose guardian is picked along with her and whose thread has
            // 1 message.
            var screen = app.Step("pick StudentComboList 1", "HistoricMessages: 1 rows");
            Assert.Contains("GuardianInfoComboList: <Suresh Menon>", screen);
            Assert.Contains("HistoricMessages: 1 rows", screen);
            app.Do("type Message Please sign the test paper.");
            screen = app.Step("tap Send", "HistoricMessages: 2 rows");
            Assert.Contains("Please sign the test paper.", screen);
            // After a send, the thread grows to 2 rows and the entry is cleared to "[]".
            Assert.Contains("Message: []", screen);
            app.Offline();
            app.Do("type Message Thank you.");
            screen = app.Step("tap Send", "alert: ERROR!");
            // Offline the send fails, and the typed text stays in the entry.
            Assert.Contains("Message: [Thank you.]", screen);
            app.NothingFailed();
        }

        [Fact]
        public void ReminderAndCloseOnAnOpenTicketThenItShowsUnderClosed()
        {
            using var app = Session.As("neha");
            app.Step("tap Support Ticket", "ListView_Support_Tickets: 2 rows");
            // Row 1 is the open ticket; both the reminder and the close act on it.
            Assert.Contains("The reminder has been sent!", app.Step("row ListView_Support_Tickets 1 btnReminder", "alert:"));
            app.Do("answer OK");
            Assert.Contains("The ticket has been closed!", app.Step("row ListView_Support_Tickets 1 btnCloseTicket", "alert:"));
            // The screen returned after answering OK must no longer show any Open status.
            Assert.DoesNotContain("lblStatus: Open", app.Do("answer OK"));
            // The Closed tab must then list 2 tickets, including #TKT-0001.
            var screen = app.Step("tap Closed", "ListView_Support_Tickets: 2 rows");
            Assert.Contains("#TKT-0001", screen);
            Assert.DoesNotContain("lblStatus: Open", screen);
        }

        [Fact]
        public void OfflineClosingOrRaisingATicketSaysItFailed()
        {
            using var app = Session.As("neha");
            app.Step("tap Support Ticket", "ListView_Support_Tickets: 2 rows");
            app.Offline();
            Assert.Contains("Ticket doesn't close!", app.Step("row ListView_Support_Tickets 1 btnCloseTicket", "alert:"));
            app.Do("answer OK");
            // Raising a ticket offline must fail too, and Alerts clears its alert.
            app.Do("tap Button_Add_Support_Ticket");
            app.Do("type Issue_Details_Text_Editor Projector not working.");
            app.Alerts("tap Raise Ticket", "Failure | The ticket could not be raised!");
            app.NothingFailed();
        }

        [Fact]
        public void AClosedTicketCannotBeSwiped()
        {
            using var app = Session.As("neha");
            app.Step("tap Support Ticket", "ListView_Support_Tickets: 2 rows");
            // Record.Exception swallows anything the reminder command throws on closed row 0. Only
            // the screen afterwards is checked.
            Record.Exception(() => app.Do("row ListView_Support_Tickets 0 btnReminder"));
            var screen = app.Do("show");
            Assert.DoesNotContain("alert:", screen);
            // No alert may appear, and the row keeps its Closed status.
            Assert.Contains("lblStatus: Closed", screen);
        }

        [Fact]
        public void ARaisedTicketShowsInTheList()
        {
            // This ticket is raised by ravi, and the next test uses vikram.
            using var app = Session.As("ravi");
            app.Do("tap Support Ticket");
            app.Do("tap Button_Add_Support_Ticket");
            app.Do("pick Severity_Picker Normal");
            app.Do("pick Priority_Picker Low");
            app.Do("type Issue_Details_Text_Editor Bus pass not issued.");
            Assert.Contains("The ticket has been raised!", app.Step("tap Raise Ticket", "alert:"));
            app.Do("answer OK");
            // The Open tab must then hold 2 tickets, one of them the new ticket with its details.
            var screen = app.Step("tap Open", "ListView_Support_Tickets: 2 rows");
            Assert.Contains("== Support Ticket ==", screen);
            Assert.Contains("Bus pass not issued.", screen);
            Assert.Contains("#TKT-0006", screen);
        }

        [Fact]
        public void ATicketWithoutSeverityOrDetailsIsNotRaised()
        {
            using var app = Session.As("vikram");
            app.Do("tap Support Ticket");
            app.Do("tap Button_Add_Support_Ticket");
            // No severity or details were filled in, so the raise fails and the Add Ticket form
            // stays open.
            var screen = app.Step("tap Raise Ticket", "alert:");
            Assert.Contains("The ticket could not be raised!", screen);
            Assert.Contains("== Add Ticket ==", screen);
        }
    }
}
