// The school server's answers for the parent's screens: the children, a child's attendance this month, the
// children's payment history, their time table, the class coordinator and the messages sent to them, and
// the published examination results with their report.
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
        /// <summary>The students of a year whose guardian is the user.</summary>
        IEnumerable<JObject> ChildrenOfUser(long? userId, long? ayId) =>
            Rows("Students").Where(s => userId != null && (long?)s["AY_ID"] == ayId && (long?)Row("Guardians", "Guardian_ID", (long?)s["Guardian_ID"])?["User_Id"] == userId);

        // ---- Student Information (and the child picker of Attendance, Fees, Student's Diary and Assignment) ----

        List<StudentInfo> MobileApp_Api_User_ChildInfo_GetUserChildren(Call call) =>
            ChildrenOfUser(call.Long("User_Id"), call.Long("AY_ID")).Select(s =>
            {
                var info = StudentDetails(s);
                info.Is_Exception = false;
                return info;
            }).ToList();

        // ---- Attendance: the child's marks in the lectures of this month ----

        List<custom_StudentAttendance_Stats> MobileApp_Api_ChildAttendance_GetStudentAttendance_Current_Month(Call call)
        {
            var student = Row("Students", "Student_ID", call.Long("Student_ID"));
            return Rows("LectureAttendance").Where(a => student != null && (long?)a["Student_ID"] == (long?)student["Student_ID"])
                .Select(a => (Mark: a, Lecture: Row("Lectures", "Time_Table_ID", (long?)a["Time_Table_ID"])))
                .Where(x => ((DateTime)x.Lecture["Date"]).Year == Today.Year && ((DateTime)x.Lecture["Date"]).Month == Today.Month)
                .OrderBy(x => (DateTime)x.Lecture["From_Time"]).Select(x =>
                {
                    var status = (string)x.Mark["Status"];
                    return new custom_StudentAttendance_Stats
                    {
                        Student_ID = (long?)student["Student_ID"],
                        Student_Name = (string)student["Student_Name"],
                        Status = status == "P" ? "PRESENT" : status == "A" ? "ABSENT" : status,
                        From_Time = (DateTime)x.Lecture["From_Time"],
                        To_Time = (DateTime)x.Lecture["To_Time"],
                        Attendance_Date = (DateTime)x.Lecture["Date"],
                        Is_Absent = status == "A",
                        Is_Exception = false
                    };
                }).ToList();
        }

        // ---- Fees: every payment of the children in the year, with the total paid by then and the balance ----

        List<Custom_Student_FeesPayment_History> MobileApp_Api_Fees_GetPaymentHistory(Call call)
        {
            var ayId = call.Long("AY_ID");
            var history = new List<Custom_Student_FeesPayment_History>();
            foreach (var child in ChildrenOfUser(call.Long("User_Id"), ayId))
            {
                var studentId = (long)child["Student_ID"];
                // what the student owes in the year: the main fee less the scholarship, and the misc fees
                var fees = Rows("StudentFees").Where(f => (long)f["Student_ID"] == studentId && (long)f["AY_ID"] == ayId).Sum(f => (decimal)f["Total_Fees"] - (decimal)f["Scholarship_Amount"])
                    + Rows("MiscFees").Where(m => (long)m["Student_ID"] == studentId && (long)m["AY_ID"] == ayId).Sum(m => (decimal)m["Amount"]);
                var info = StudentDetails(child);
                decimal paid = 0;
                foreach (var payment in Rows("FeesPayments").Where(p => (long)p["Student_ID"] == studentId && (long)p["AY_ID"] == ayId).OrderBy(p => (DateTime)p["Date"]))
                {
                    var row = payment.ToObject<Custom_Student_FeesPayment_History>();
                    paid += row.Total_Paid ?? 0;
                    row.User_ID = (int?)call.Long("User_Id");
                    row.Student_Name = info.Student_Name;
                    row.Roll_No = info.Roll_No;
                    row.Class_ID = info.Class_ID;
                    row.Class_Name = info.Class_Name;
                    row.Allocation_ID = info.Allocation_ID;
                    row.Academic_Year_Caption = info.AY_Caption;
                    row.Total_Fees = fees;
                    row.Total_Paid_Till_Date = paid;
                    row.Balance = fees - paid;
                    history.Add(row);
                }
            }
            return history;
        }

        // ---- Time Table: the lectures of the children's classes on the day ----

        List<Custom_TimeTableInfo> MobileApp_Api_TimeTable_GetTimeTable_Parent(Call call)
        {
            var day = call.Date("Date");
            var classes = ChildrenOfUser(call.Long("User_Id"), call.Long("AY_ID")).Select(s => (long?)s["Class_ID"]).Distinct();
            return classes.SelectMany(c => day == null ? Enumerable.Empty<JObject>() : ClassLectures(c, day)).Select(l =>
            {
                var lecture = StudentLecture(l);
                return new Custom_TimeTableInfo
                {
                    Time_Table_ID = lecture.Time_Table_ID,
                    AY_ID = call.Long("AY_ID"),
                    Class_ID = lecture.Class_ID,
                    Class_Division = lecture.Class_Name,
                    Inst_FullName = (string)Row("Institutes", "Inst_ID", (long?)Row("Classes", "Class_ID", lecture.Class_ID)["Inst_ID"])["Inst_FullName"],
                    Subject_Name = lecture.Subject_Name,
                    Employee_ID = lecture.Employee_ID,
                    Employee_Name = lecture.Employee_Name,
                    Date = lecture.Date,
                    From_Time = (DateTime)l["From_Time"],
                    To_Time = (DateTime)l["To_Time"],
                    Is_Exception = false
                };
            }).ToList();
        }

        // ---- Student's Diary: the coordinator of the child's class, and the parent's message to them ----

        List<Custom_Employee> MobileApp_Api_CMR_GetClassCoordinators_Allocation_ID(Call call)
        {
            var student = Row("Students", "Allocation_ID", call.Long("Allocation_ID"));
            var coordinator = student == null ? null : Row("Employees", "Employee_ID", (long?)Row("Classes", "Class_ID", (long?)student["Class_ID"])["Coordinator_Employee_ID"]);
            return coordinator == null ? new List<Custom_Employee>() : new List<Custom_Employee> { coordinator.ToObject<Custom_Employee>() };
        }

        /// <summary>Stores a message from the student's guardian (From_User_ID) to an employee about the student (Allocation_ID).</summary>
        List<CustomStatus> MobileApp_Api_ParentTeacherMessaging_SendParentTeacherMessage_fromParent(Call call)
        {
            var student = Row("Students", "Allocation_ID", call.Long("Allocation_ID"));
            var guardian = student == null ? null : Row("Guardians", "Guardian_ID", (long?)student["Guardian_ID"]);
            if (guardian == null || (long?)guardian["User_Id"] != call.Long("From_User_ID") || Row("Employees", "Employee_ID", call.Long("Employee_ID")) == null || call["Message"] == null)
                return new List<CustomStatus> { new CustomStatus { Status = "Message Not Sent" } };
            Add("PTMMessages", new { App_CT_Message_ID = NextId("PTMMessages", "App_CT_Message_ID"), Allocation_ID = call.Long("Allocation_ID"), Employee_ID = call.Long("Employee_ID"), Guardian_ID = (long)guardian["Guardian_ID"], Sent_By = "Guardian", Message = call["Message"], Date = DateTime.Now });
            return new List<CustomStatus> { new CustomStatus { Status = "Message Sent" } };
        }

        // ---- Examination: the children's results published today, each with its report ----

        List<Custom_Examination_Result_Display_Settings> MobileApp_Api_Examination_GetResult_ParentRole(Call call)
        {
            var children = ChildrenOfUser(call.Long("User_Id"), call.Long("AY_ID")).ToList();
            return Rows("ExamResults").Where(r => (long?)r["AY_ID"] == call.Long("AY_ID") && (DateTime)r["Display_From"] <= Today && Today <= (DateTime)r["Display_To"])
                .Select(r => (Result: r, Child: children.FirstOrDefault(c => (long?)c["Student_ID"] == (long?)r["Student_ID"]))).Where(x => x.Child != null).Select(x =>
                {
                    var result = x.Result.ToObject<Custom_Examination_Result_Display_Settings>();
                    var info = StudentDetails(x.Child);
                    var subject = Row("Subjects", "Subject_ID", (long?)x.Result["Subject_ID"]);
                    result.Role = "Parent";
                    result.Student_Name = info.Student_Name;
                    result.GR_No = info.GR_No;
                    result.Roll_No = info.Roll_No;
                    result.Allocation_ID = info.Allocation_ID;
                    result.Inst_ID = info.Inst_ID;
                    result.Program_ID = info.Program_ID;
                    result.Class_ID = info.Class_ID;
                    result.Class_Name = info.Class_Name;
                    result.Academic_Year_Caption = info.AY_Caption;
                    result.Subject_Name = (string)subject["Subject_Name"];
                    result.ColorScheme_SubjectType = SubjectColor(subject);
                    result.ReportURL = call.Base + "ReportViewer/ViewReport?ReportName=" + result.Result_ReportName
                        + "&ParameterList=Exam_Result_Display_ID=" + result.Exam_Result_Display_ID + ",Student_ID=" + result.Student_ID;
                    return result;
                }).ToList();
        }

        /// <summary>The report viewer's page for one examination result: the student, the examination, the subject and the marks.</summary>
        Page ExamResultReport(Call call)
        {
            var parameters = (call["ParameterList"] ?? "").Split(',').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
            var result = Rows("ExamResults").FirstOrDefault(r => parameters.TryGetValue("Exam_Result_Display_ID", out var id) && (string)r["Exam_Result_Display_ID"] == id
                && parameters.TryGetValue("Student_ID", out var student) && (string)r["Student_ID"] == student);
            var lines = new List<string> { "Parameters: " + call["ParameterList"] };
            if (result == null)
            {
                lines.Add("No rows to print.");
                return new Page(call["ReportName"], lines);
            }
            var info = StudentDetails(Row("Students", "Student_ID", (long?)result["Student_ID"]));
            lines.Add("Student: " + info.Student_Name + " (" + info.GR_No + "), " + info.Class_Name);
            lines.Add("Examination: " + result["Semester_Name"] + ", " + info.AY_Caption);
            lines.Add("Subject: " + Row("Subjects", "Subject_ID", (long?)result["Subject_ID"])["Subject_Name"]);
            lines.Add("Marks: " + ((decimal)result["Marks_Obtained"]).ToString("0.##", CultureInfo.InvariantCulture) + " of " + ((decimal)result["Max_Marks"]).ToString("0.##", CultureInfo.InvariantCulture));
            return new Page(call["ReportName"], lines);
        }
    }
}
