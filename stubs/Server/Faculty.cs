// The school server's answers for the faculty's screens (class information, timetable, lecture attendance,
// assignments and marks, session plans, the student's diary) and for support tickets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using ZensaVik.Models;

namespace ZensaVik.Server
{
    public partial class SchoolServer
    {
        string SubjectColor(JObject subject) =>
            (string)Rows("SubjectTypes").FirstOrDefault(t => (string)t["Subject_Type_Name"] == (string)subject["Subject_Type_Name"])?["ColorScheme_SubjectType"];

        /// <summary>The academic year a day falls in: the last one started by then.</summary>
        long? YearOf(DateTime day) =>
            Rows("AcademicYears").Where(y => (DateTime)y["Start_Date"] <= day).OrderBy(y => (DateTime)y["Start_Date"]).Select(y => (long?)y["AY_ID"]).LastOrDefault();

        IEnumerable<JObject> ClassStudents(long? classId, long? ayId) =>
            Rows("Students").Where(s => (long?)s["Class_ID"] == classId && (long?)s["AY_ID"] == ayId);

        /// <summary>The students a lecture is for: its class's, in the year of its day.</summary>
        List<JObject> LectureStudents(JObject lecture) =>
            ClassStudents((long?)Row("Subjects", "Subject_ID", (long?)lecture["Subject_ID"])["Class_ID"], YearOf((DateTime)lecture["Date"])).ToList();

        JObject Mark(JObject lecture, JObject student) =>
            Rows("LectureAttendance").FirstOrDefault(a => (long)a["Time_Table_ID"] == (long)lecture["Time_Table_ID"] && (long)a["Student_ID"] == (long)student["Student_ID"]);

        /// <summary>The subjects the employee teaches in the year: those whose class has students in it.</summary>
        List<SubjectInfo> MobileApp_Api_CMR_GetEmpSubjects(Call call) =>
            Rows("Subjects").Where(s => (long?)s["Employee_ID"] == call.Long("Employee_ID") && ClassStudents((long?)s["Class_ID"], call.Long("AY_ID")).Any()).Select(s => new SubjectInfo
            {
                Class_Name = (string)Row("Classes", "Class_ID", (long?)s["Class_ID"])["Class_Name"],
                Sub_Subject_Code = (string)s["Subject_Code"],
                Subject_Name = (string)s["Subject_Name"],
                Subject_Type_Name = (string)s["Subject_Type_Name"]
            }).ToList();

        /// <summary>
        /// The employee's lectures on the day, if it falls in the year asked for. A lecture is entered
        /// (Attendance_Lecture_Entry_Count 1) once every one of its students has a mark.
        /// </summary>
        List<Custom_Lecture_Wise_Attendance_Summary> MobileApp_Api_TimeTable_GetFacultyTimeTable(Call call)
        {
            var employee = Row("Employees", "User_Id", call.Long("User_ID"));
            var lectures = new List<Custom_Lecture_Wise_Attendance_Summary>();
            foreach (var lecture in Rows("Lectures").Where(l => (DateTime)l["Date"] == call.Date("Date") && YearOf((DateTime)l["Date"]) == call.Long("AY_ID")).OrderBy(l => (DateTime)l["From_Time"]))
            {
                var subject = Row("Subjects", "Subject_ID", (long?)lecture["Subject_ID"]);
                if (employee == null || (long?)subject["Employee_ID"] != (long?)employee["Employee_ID"])
                    continue;
                var cls = Row("Classes", "Class_ID", (long?)subject["Class_ID"]);
                var students = LectureStudents(lecture);
                var marks = students.Select(s => (Student: s, Mark: Mark(lecture, s))).ToList();
                var present = marks.Count(m => (string)m.Mark?["Status"] == "P");
                var absent = marks.Where(m => (string)m.Mark?["Status"] == "A").Select(m => (string)m.Student["Roll_No"]).ToList();
                string from = ((DateTime)lecture["From_Time"]).ToString("HH:mm"), to = ((DateTime)lecture["To_Time"]).ToString("HH:mm");
                lectures.Add(new Custom_Lecture_Wise_Attendance_Summary
                {
                    Time_Table_ID = (long)lecture["Time_Table_ID"],
                    Inst_ID = (long?)cls["Inst_ID"],
                    Program_ID = (long?)cls["Program_ID"],
                    Program_Name = (string)cls["Program_Name"],
                    AY_ID = call.Long("AY_ID"),
                    Employee_ID = (long?)employee["Employee_ID"],
                    Employee_Name = (string)employee["Employee_Name"],
                    Class_ID = (long?)cls["Class_ID"],
                    Class_Name = (string)cls["Class_Name"],
                    Sub_Subject_ID = (long?)subject["Subject_ID"],
                    Subject_Name = (string)subject["Subject_Name"],
                    Sub_Subject_Code = (string)subject["Subject_Code"],
                    Subject_Type_Name = (string)subject["Subject_Type_Name"],
                    ColorScheme_SubjectType = SubjectColor(subject),
                    Date_String = ((DateTime)lecture["Date"]).ToString("dd MMM yyyy", CultureInfo.InvariantCulture),
                    From_Time_String = from,
                    To_Time_String = to,
                    Time_String = from + " - " + to,
                    Total_Students_Class = students.Count,
                    Attendance_Lecture_Entry_Count = marks.All(m => m.Mark != null) ? 1 : 0,
                    Present_Count_Lecture = present,
                    Total_Absent = absent.Count,
                    Absent_Roll_No = string.Join(", ", absent),
                    Percentage_Attendance = students.Count == 0 ? 0 : Math.Round(100m * present / students.Count, 2)
                });
            }
            return lectures;
        }

        List<Student_Attendance_Details> MobileApp_Api_TimeTable_GetStudents_TimeTable(Call call)
        {
            var lecture = Row("Lectures", "Time_Table_ID", call.Long("Time_Table_ID"));
            return lecture == null ? new List<Student_Attendance_Details>() : LectureStudents(lecture).Select(s =>
            {
                var details = s.ToObject<Student_Attendance_Details>();
                details.Time_Table_ID = (long)lecture["Time_Table_ID"];
                var status = (string)Mark(lecture, s)?["Status"];
                details.Is_Absent = status == null ? (bool?)null : status == "A";
                details.Is_Absent_Check = details.Is_Absent == true;
                return details;
            }).ToList();
        }

        /// <summary>
        /// Marks every student of the lecture: absent when their GR No. is in AbsentSudents, else present.
        /// Only the lecture's own teacher may.
        /// </summary>
        bool MobileApp_Api_TimeTable_UpdateAttendance(Call call)
        {
            var lecture = Row("Lectures", "Time_Table_ID", call.Long("Time_Table_ID"));
            var employee = Row("Employees", "User_Id", call.Long("UserID"));
            if (lecture == null || employee == null || (long?)Row("Subjects", "Subject_ID", (long?)lecture["Subject_ID"])["Employee_ID"] != (long?)employee["Employee_ID"])
                return false;
            var absent = (call["AbsentSudents"] ?? "").Split(',').Select(g => g.Trim()).ToList();
            foreach (var student in LectureStudents(lecture))
            {
                Mark(lecture, student)?.Remove();
                Add("LectureAttendance", new { Time_Table_ID = (long)lecture["Time_Table_ID"], Student_ID = (long)student["Student_ID"], Status = absent.Contains((string)student["GR_No"]) ? "A" : "P" });
            }
            return true;
        }

        List<Custom_AssignmentInfo> MobileApp_Api_Assignment_GetFacultyAssignments(Call call)
        {
            var employee = Row("Employees", "User_Id", call.Long("User_ID"));
            return Rows("Assignments").Where(a => employee != null && (long?)a["Employee_ID"] == (long?)employee["Employee_ID"] && (long?)a["AY_ID"] == call.Long("AY_ID")).Select(a =>
            {
                var info = a.ToObject<Custom_AssignmentInfo>();
                var subject = Row("Subjects", "Subject_ID", info.Sub_Subject_ID);
                var submissions = Rows("AssignmentSubmissions").Where(s => (long?)s["Assignment_ID"] == info.Assignment_ID).ToList();
                info.Employee_Name = (string)employee["Employee_Name"];
                info.Class_Name = (string)Row("Classes", "Class_ID", info.Class_ID)["Class_Name"];
                info.Subject_Name = (string)subject["Subject_Name"];
                info.Sub_Subject_Code = (string)subject["Subject_Code"];
                info.Subject_Type_Name = (string)subject["Subject_Type_Name"];
                info.ColorScheme_SubjectType = SubjectColor(subject);
                info.AssignedTo = ClassStudents(info.Class_ID, info.AY_ID).Count();
                info.Submitted_Count = submissions.Count;
                info.PendingForMarks = submissions.Count(s => (decimal?)s["Marks_Obtained"] == null);
                return info;
            }).ToList();
        }

        List<Submitted_Assignments> MobileApp_Api_Assignment_GetSubmittedAssignments(Call call)
        {
            var assignment = Rows("Assignments").FirstOrDefault(a => (long?)a["Assignment_ID"] == call.Long("Assignment_ID") && (long?)a["Employee_ID"] == call.Long("Employee_ID"));
            return Rows("AssignmentSubmissions").Where(s => assignment != null && (long?)s["Assignment_ID"] == (long?)assignment["Assignment_ID"]).Select(s =>
            {
                var student = Row("Students", "Student_ID", (long?)s["Student_ID"]);
                var submitted = s.ToObject<Submitted_Assignments>();
                submitted.Student_Name = (string)student["Student_Name"];
                submitted.GR_No = (string)student["GR_No"];
                submitted.Roll_No = (string)student["Roll_No"];
                submitted.Submission_DateString = ((DateTime)s["Submission_Date"]).ToString("yyyy-MM-dd HH:mm");
                return submitted;
            }).ToList();
        }

        /// <summary>Sets a submission's marks and the teacher's comment; marks must be a number.</summary>
        bool MobileApp_Api_Assignment_UpdateAssignmentMarks(Call call)
        {
            var submission = Rows("AssignmentSubmissions").FirstOrDefault(s => (long?)s["Assignment_Marks_ID"] == call.Long("Assignment_Marks_ID") && (long?)s["Assignment_ID"] == call.Long("Assignment_ID"));
            var assignment = Rows("Assignments").FirstOrDefault(a => (long?)a["Assignment_ID"] == call.Long("Assignment_ID") && (long?)a["Employee_ID"] == call.Long("Employee_ID"));
            if (submission == null || assignment == null || !decimal.TryParse(call["Marks_Obtained"], NumberStyles.Number, CultureInfo.InvariantCulture, out var marks))
                return false;
            submission["Marks_Obtained"] = marks;
            submission["Faculty_Comments"] = call["Faculty_Comments"];
            submission["Faculty_Comments_Date"] = DateTime.Now;
            return true;
        }

        List<Custom_Session_Plan_Details> MobileApp_Api_SessionPlan_GetSessionPlansFaculty(Call call)
        {
            var employee = Row("Employees", "User_Id", call.Long("User_ID"));
            return Rows("SessionPlans").Where(p => employee != null && (long?)p["Employee_ID"] == (long?)employee["Employee_ID"] && (long?)p["AY_ID"] == call.Long("AY_ID")).Select(p =>
            {
                var plan = p.ToObject<Custom_Session_Plan_Details>();
                var subject = Row("Subjects", "Subject_ID", plan.Sub_Subject_ID);
                var cls = Row("Classes", "Class_ID", (long?)subject["Class_ID"]);
                plan.Employee_Name = (string)employee["Employee_Name"];
                plan.Subject_Name = (string)subject["Subject_Name"];
                plan.ColorScheme_SubjectType = SubjectColor(subject);
                plan.Class_Name = (string)cls["Class_Name"];
                plan.Program_ID = (long?)cls["Program_ID"];
                plan.Program_Name = (string)cls["Program_Name"];
                plan.Inst_ID = (long?)cls["Inst_ID"];
                plan.Inst_FullName = (string)Row("Institutes", "Inst_ID", plan.Inst_ID)["Inst_FullName"];
                plan.Academic_Year_Caption = (string)Row("AcademicYears", "AY_ID", plan.AY_ID)["Academic_Year_Caption"];
                return plan;
            }).ToList();
        }

        /// <summary>The students of the classes the user coordinates, in the year.</summary>
        List<StudentInfo> MobileApp_Api_CMR_GetStudentInfo_Coordinator(Call call)
        {
            var employee = Row("Employees", "User_Id", call.Long("User_Id"));
            return Rows("Classes").Where(c => employee != null && (long?)c["Coordinator_Employee_ID"] == (long?)employee["Employee_ID"])
                .SelectMany(c => ClassStudents((long?)c["Class_ID"], call.Long("AY_ID")).Select(s =>
                {
                    var info = s.ToObject<StudentInfo>();
                    info.Class_Name = (string)c["Class_Name"];
                    info.Program_Name = (string)c["Program_Name"];
                    return info;
                })).ToList();
        }

        List<GuardianInfo> MobileApp_Api_CMR_GetGuardian_Allocation_ID(Call call) =>
            Rows("Students").Where(s => (long?)s["Allocation_ID"] == call.Long("Allocation_ID")).Select(s =>
            {
                var guardian = Row("Guardians", "Guardian_ID", (long?)s["Guardian_ID"]).ToObject<GuardianInfo>();
                guardian.Student_Name = (string)s["Student_Name"];
                return guardian;
            }).ToList();

        /// <summary>
        /// The thread about one student (Allocation_ID) between its guardian and a teacher, the user
        /// being either; what the user sent is "from me", the rest "to me".
        /// </summary>
        List<Custom_PTM> MobileApp_Api_ParentTeacherMessaging_GetPTM_Messages(Call call)
        {
            var user = call.Long("User_ID");
            return Rows("PTMMessages").Where(m => (long?)m["Allocation_ID"] == call.Long("Allocation_ID"))
                .Select(m => (Message: m, Employee: Row("Employees", "Employee_ID", (long?)m["Employee_ID"]), Guardian: Row("Guardians", "Guardian_ID", (long?)m["Guardian_ID"])))
                .Where(x => (long?)x.Employee["User_Id"] == user || (long?)x.Guardian["User_Id"] == user)
                .OrderBy(x => (DateTime)x.Message["Date"])
                .Select(x =>
                {
                    var byEmployee = (string)x.Message["Sent_By"] == "Employee";
                    var mine = (long?)(byEmployee ? x.Employee : x.Guardian)["User_Id"] == user;
                    var text = (string)x.Message["Message"];
                    var date = (DateTime)x.Message["Date"];
                    return new Custom_PTM
                    {
                        App_CT_Message_ID = (long)x.Message["App_CT_Message_ID"],
                        Date = date,
                        From_Name = (string)(byEmployee ? x.Employee["Employee_Name"] : x.Guardian["Full_Name"]),
                        To_Name = (string)(byEmployee ? x.Guardian["Full_Name"] : x.Employee["Employee_Name"]),
                        MessageSendFromMe = mine ? text : null,
                        MessageSendFromMe_Date = mine ? date : (DateTime?)null,
                        MessageSendToMe = mine ? null : text,
                        MessageSendToMe_Date = mine ? (DateTime?)null : date
                    };
                }).ToList();
        }

        List<CustomStatus> MobileApp_Api_ParentTeacherMessaging_SendParentTeacherMessage_fromFaculty(Call call)
        {
            var employee = Row("Employees", "User_Id", call.Long("From_User_ID"));
            var student = Row("Students", "Allocation_ID", call.Long("Allocation_ID"));
            if (employee == null || student == null || (long?)student["Guardian_ID"] != call.Long("Guardian_ID") || call["Message"] == null)
                return new List<CustomStatus> { new CustomStatus { Status = "Message Not Sent" } };
            Add("PTMMessages", new { App_CT_Message_ID = NextId("PTMMessages", "App_CT_Message_ID"), Allocation_ID = call.Long("Allocation_ID"), Employee_ID = (long)employee["Employee_ID"], Guardian_ID = call.Long("Guardian_ID"), Sent_By = "Employee", Message = call["Message"], Date = DateTime.Now });
            return new List<CustomStatus> { new CustomStatus { Status = "Message Sent" } };
        }

        List<Custom_Support_Ticket> MobileApp_Api_CMR_GetUserTickets(Call call) =>
            As<Custom_Support_Ticket>(Rows("SupportTickets").Where(t => (long?)t["User_Id"] == call.Long("User_ID")));

        JObject OpenTicket(Call call) => Ticket(call, "Open");

        JObject Ticket(Call call, string status) =>
            Rows("SupportTickets").FirstOrDefault(t => (long?)t["ZensaVik_Support_ID"] == call.Long("ZensaVik_Support_ID") && (long?)t["User_Id"] == call.Long("User_Id") && (string)t["Status"] == status);

        /// <summary>Reminds the help desk of one of the user's open tickets.</summary>
        bool MobileApp_Api_CMR_SendReminder(Call call)
        {
            var ticket = OpenTicket(call);
            if (ticket == null)
                return false;
            ticket["Reminder_Count"] = ((int?)ticket["Reminder_Count"] ?? 0) + 1;
            ticket["Status_Date"] = DateTime.Now;
            return true;
        }

        /// <summary>Closes one of the user's tickets: true when it is closed, by this call or an earlier one.</summary>
        bool MobileApp_Api_CMR_TicketClose(Call call)
        {
            var ticket = OpenTicket(call);
            if (ticket == null)
                return Ticket(call, "Closed") != null;
            ticket["Status"] = "Closed";
            ticket["Status_Date"] = ticket["Closed_Date"] = DateTime.Now;
            return true;
        }

        /// <summary>Raises a ticket for the user; severity, priority and details are required.</summary>
        bool MobileApp_Api_CMR_AddTicket(Call call)
        {
            var user = Row("Users", "User_Id", call.Long("User_Id"));
            if (user == null || call["Severity"] == null || call["Priority"] == null || call["Issue_Details"] == null)
                return false;
            var id = NextId("SupportTickets", "ZensaVik_Support_ID");
            Add("SupportTickets", new Custom_Support_Ticket
            {
                ZensaVik_Support_ID = id,
                Issue_Code = "TKT-" + id.ToString("0000"),
                User_Id = (int)user["User_Id"],
                User_Name = (string)user["User_Name"],
                Role_ID = (int)user["Role_ID"],
                Role_Name = (string)Role((long?)user["Role_ID"])["Role_Name"],
                Created_By = (int)user["User_Id"],
                Issue_Details = call["Issue_Details"],
                Severity = call["Severity"],
                Priority = call["Priority"],
                Is_Urgent = false,
                Status = "Open",
                Issue_Date = DateTime.Now,
                Status_Date = DateTime.Now
            });
            return true;
        }
    }
}
