// The school server's answers for the student's screens: information, lecture attendance, time table, recorded
// lectures, quizzes, live lectures (Meet), assignments, and the notice board of every role.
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
        static string DateText(DateTime? date) => date?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

        static string TimeText(DateTime? time) => time?.ToString("HH:mm", CultureInfo.InvariantCulture);

        /// <summary>A span as the app shows it, "hh:mm:ss:fff", in whole seconds.</summary>
        static string SpanText(TimeSpan span) => TimeSpan.FromSeconds(Math.Round(Math.Max(0, span.TotalSeconds))).ToString(@"hh\:mm\:ss\:fff");

        /// <summary>The student row of a user in a year, or null.</summary>
        JObject StudentOfUser(long? userId, long? ayId) =>
            Rows("Students").FirstOrDefault(s => (long?)s["User_Id"] == userId && (long?)s["AY_ID"] == ayId);

        /// <summary>A student's profile, with the class, program, institute and year joined.</summary>
        StudentInfo StudentDetails(JObject student)
        {
            var info = student.ToObject<StudentInfo>();
            var cls = Row("Classes", "Class_ID", info.Class_ID);
            info.Class_Name = (string)cls["Class_Name"];
            info.Program_ID = (long?)cls["Program_ID"];
            info.Program_Name = (string)cls["Program_Name"];
            info.Inst_ID = (long?)cls["Inst_ID"];
            info.Inst_FullName = (string)Row("Institutes", "Inst_ID", info.Inst_ID)["Inst_FullName"];
            info.AY_Caption = (string)Row("AcademicYears", "AY_ID", info.AY_ID)["Academic_Year_Caption"];
            info.Gender_Name = info.Gender;
            info.BirthDate = DateText(info.DOB);
            return info;
        }

        /// <summary>The lectures of a class (through their subjects), on a day if one is given.</summary>
        IEnumerable<JObject> ClassLectures(long? classId, DateTime? day = null) =>
            Rows("Lectures").Where(l => (long?)Row("Subjects", "Subject_ID", (long?)l["Subject_ID"])["Class_ID"] == classId
                && (day == null || ((DateTime)l["Date"]).Date == day.Value.Date)).OrderBy(l => (DateTime)l["From_Time"]);

        /// <summary>A lecture as the student's screens show it: subject, teacher, class, date and times.</summary>
        Custom_Lecture_Wise_Attendance_Summary_Student StudentLecture(JObject lecture)
        {
            var subject = Row("Subjects", "Subject_ID", (long?)lecture["Subject_ID"]);
            var employee = Row("Employees", "Employee_ID", (long?)subject["Employee_ID"]);
            var cls = Row("Classes", "Class_ID", (long?)subject["Class_ID"]);
            return new Custom_Lecture_Wise_Attendance_Summary_Student
            {
                Time_Table_ID = (long?)lecture["Time_Table_ID"],
                Class_ID = (long?)cls["Class_ID"],
                Class_Name = (string)cls["Class_Name"],
                Program_Name = (string)cls["Program_Name"],
                Subject_Name = (string)subject["Subject_Name"],
                Schedule_Type = (string)subject["Subject_Type_Name"],
                Employee_ID = (long?)employee["Employee_ID"],
                Employee_Name = (string)employee["Employee_Name"],
                Date = (DateTime)lecture["Date"],
                Date_String = DateText((DateTime)lecture["Date"]),
                From_Time = (DateTime)lecture["From_Time"],
                From_Time_String = TimeText((DateTime)lecture["From_Time"]),
                To_Time_String = TimeText((DateTime)lecture["To_Time"])
            };
        }

        // ---- Student Information ----

        List<StudentInfo> MobileApp_Api_User_ChildInfo_GetStudent_Details(Call call)
        {
            var student = StudentOfUser(call.Long("User_Id"), call.Long("AY_ID"));
            return student == null ? new List<StudentInfo>() : new List<StudentInfo> { StudentDetails(student) };
        }

        // ---- Attendance: the day's lectures with the student's status, NA where none is taken ----

        List<Custom_Lecture_Wise_Attendance_Summary_Student> MobileApp_Api_Attendance_Get_Student_Lecture_Attendance(Call call)
        {
            var student = StudentOfUser(call.Long("User_Id"), call.Long("AY_ID"));
            if (student == null)
                return new List<Custom_Lecture_Wise_Attendance_Summary_Student>();
            return ClassLectures((long?)student["Class_ID"], call.Date("Date")).Select(l =>
            {
                var row = StudentLecture(l);
                row.Student_ID = (long?)student["Student_ID"];
                row.Status = (string)Rows("LectureAttendance").FirstOrDefault(a => (long?)a["Time_Table_ID"] == row.Time_Table_ID && (long?)a["Student_ID"] == row.Student_ID)?["Status"] ?? "NA";
                return row;
            }).ToList();
        }

        // ---- Time Table: the picked day ("Today") and the day after it ("Tomorrow") ----

        List<Custom_Lecture_Wise_Attendance_Summary_Student> MobileApp_Api_TimeTable_GetTimeTable_StudentRole(Call call)
        {
            var student = StudentOfUser(call.Long("User_Id"), call.Long("AY_ID"));
            var day = call.Date("Date");
            if (student == null || day == null)
                return new List<Custom_Lecture_Wise_Attendance_Summary_Student>();
            var rows = new List<Custom_Lecture_Wise_Attendance_Summary_Student>();
            foreach (var (date, tag) in new[] { (day.Value, "Today"), (day.Value.AddDays(1), "Tomorrow") })
                foreach (var lecture in ClassLectures((long?)student["Class_ID"], date))
                {
                    var row = StudentLecture(lecture);
                    row.Today_Tomorrow = tag;
                    rows.Add(row);
                }
            return rows;
        }

        // ---- Online Class Room: the recorded lectures of the student's class ----

        List<Custom_Online_Class_Room_Files> MobileApp_Api_Online_Class_Room_GetVideoLectures_Student(Call call)
        {
            var student = StudentOfUser(call.Long("User_Id"), call.Long("AY_ID"));
            var lectures = student == null ? new List<JObject>() : ClassLectures((long?)student["Class_ID"]).ToList();
            return Rows("RecordedLectures").Select(r => (r, l: lectures.FirstOrDefault(l => (long?)l["Time_Table_ID"] == (long?)r["Time_Table_ID"])))
                .Where(x => x.l != null).Select(x =>
                {
                    var file = x.r.ToObject<Custom_Online_Class_Room_Files>();
                    var lecture = StudentLecture(x.l);
                    file.Subject_Name = lecture.Subject_Name;
                    file.Employee_Name = lecture.Employee_Name;
                    file.Class_Name = lecture.Class_Name;
                    file.Program_Name = lecture.Program_Name;
                    file.Date = lecture.Date;
                    file.Date_String = lecture.Date_String;
                    return file;
                }).ToList();
        }

        // ---- Quiz: list, next question, an answer or a skip, submit and summary ----

        List<QuizInfo> MobileApp_Api_Quiz_getQuizList(Call call)
        {
            var student = StudentOfUser(call.Long("User_Id"), call.Long("AY_ID"));
            if (student == null)
                return new List<QuizInfo>();
            return Rows("Quizzes").Where(q => (long?)q["AY_ID"] == call.Long("AY_ID") && (long?)Row("Subjects", "Subject_ID", (long?)q["Subject_ID"])["Class_ID"] == (long?)student["Class_ID"]).Select(q =>
            {
                var quiz = q.ToObject<QuizInfo>();
                quiz.Subject_Name = (string)Row("Subjects", "Subject_ID", (long?)q["Subject_ID"])["Subject_Name"];
                quiz.Total_Questions = QuizQuestionRows(quiz.Quiz_ID).Count();
                quiz.Status = (string)QuizAttempt(quiz.Quiz_ID, (long?)student["Student_ID"])?["Quiz_Status"] ?? "Not Started";
                return quiz;
            }).ToList();
        }

        IEnumerable<JObject> QuizQuestionRows(long? quizId) =>
            Rows("QuizQuestions").Where(q => (long?)q["Quiz_ID"] == quizId).OrderBy(q => (long)q["Question_No"]);

        JObject QuizAttempt(long? quizId, long? studentId) =>
            Rows("QuizResults").FirstOrDefault(r => (long?)r["Quiz_ID"] == quizId && (long?)r["Student_ID"] == studentId);

        JObject QuizResponse(long? questionId, long? studentId) =>
            Rows("QuizResponses").FirstOrDefault(r => (long?)r["Quiz_Question_ID"] == questionId && (long?)r["Student_ID"] == studentId);

        /// <summary>"Option2" is shown as option "2"; a skip or no answer is no option.</summary>
        static string OptionNo(string response) => response != null && response.StartsWith("Option") ? response.Substring(6) : null;

        /// <summary>The student's attempt, its time over once the quiz's Duration has passed.</summary>
        JObject QuizAttemptNow(long? quizId, long? studentId)
        {
            var attempt = QuizAttempt(quizId, studentId);
            var minutes = (int)Row("Quizzes", "Quiz_ID", quizId)["Duration"];
            if (attempt != null && (string)attempt["Quiz_Status"] == "In Progress" && DateTime.Now > (DateTime)attempt["Start_Time"] + TimeSpan.FromMinutes(minutes))
            {
                attempt["Quiz_Status"] = "Expired";
                attempt["End_Time"] = (DateTime)attempt["Start_Time"] + TimeSpan.FromMinutes(minutes);
            }
            return attempt;
        }

        /// <summary>
        /// Starts the attempt on the first call; gives the first question, or the one after Quiz_Question_ID
        /// (whose quiz it finds when Quiz_ID is not sent).
        /// </summary>
        QuizQuestions MobileApp_Api_Quiz_StartQuiz(Call call)
        {
            var student = StudentOfUser(call.Long("User_Id"), call.Long("AY_ID"));
            var after = Row("QuizQuestions", "Quiz_Question_ID", call.Long("Quiz_Question_ID"));
            var quizId = call.Long("Quiz_ID") ?? (long?)after?["Quiz_ID"];
            var quiz = Row("Quizzes", "Quiz_ID", quizId);
            if (student == null || quiz == null)
                return new QuizQuestions { Quiz_Status = "Dear Student, this quiz is not for you." };
            var studentId = (long?)student["Student_ID"];
            if (QuizAttempt(quizId, studentId) == null)
                Add("QuizResults", new { Quiz_Result_ID = NextId("QuizResults", "Quiz_Result_ID"), Quiz_ID = quizId, Student_ID = studentId, Start_Time = DateTime.Now, End_Time = (DateTime?)null, Quiz_Status = "In Progress" });
            var attempt = QuizAttemptNow(quizId, studentId);
            var status = (string)attempt["Quiz_Status"];
            if (status != "In Progress")
                return new QuizQuestions { Quiz_ID = quizId, Quiz_Status = status };
            var questions = QuizQuestionRows(quizId).ToList();
            var next = after == null ? questions.FirstOrDefault() : questions.FirstOrDefault(q => (long)q["Question_No"] > (long)after["Question_No"]);
            if (next == null)
                return new QuizQuestions { Quiz_ID = quizId, Quiz_Status = "Dear Student, that was the last question: please Submit the quiz." };
            var question = next.ToObject<QuizQuestions>();
            question.Quiz_Name = (string)quiz["Quiz_Name"];
            question.Total_Questions = questions.Count;
            question.Total_Marks = (decimal?)quiz["Total_Marks"];
            question.Quiz_Status = status;
            question.SetTimer = SpanText((DateTime)attempt["Start_Time"] + TimeSpan.FromMinutes((int)quiz["Duration"]) - DateTime.Now);
            question.Responsed_Option = OptionNo((string)QuizResponse(question.Quiz_Question_ID, studentId)?["Response"]);
            question.Software_Link = call.Base.TrimEnd('/');
            return question;
        }

        /// <summary>Stores the student's answer to a question (Option1..Option5, or Skip, which leaves an answer given as it is) while the quiz is in progress.</summary>
        string MobileApp_Api_Quiz_SubmitOption(Call call)
        {
            var student = StudentOfUser(call.Long("User_Id"), call.Long("AY_ID"));
            var question = Row("QuizQuestions", "Quiz_Question_ID", call.Long("Quiz_Question_ID"));
            if (student == null || question == null)
                return "No such question";
            var studentId = (long?)student["Student_ID"];
            var status = (string)QuizAttemptNow((long?)question["Quiz_ID"], studentId)?["Quiz_Status"];
            if (status != "In Progress")
                return "Quiz " + status;
            var response = QuizResponse((long?)question["Quiz_Question_ID"], studentId);
            if (response == null)
                Add("QuizResponses", new { Quiz_Question_ID = (long?)question["Quiz_Question_ID"], Student_ID = studentId, Response = call["Response"] });
            else if (call["Response"] != "Skip")
                response["Response"] = call["Response"];
            return "Success";
        }

        /// <summary>Ends an attempt in progress with the status sent (Message), and gives every question's result.</summary>
        List<QuizResult> MobileApp_Api_Quiz_SubmitQuiz(Call call)
        {
            var student = StudentOfUser(call.Long("User_Id"), call.Long("AY_ID"));
            var quizId = call.Long("Quiz_ID");
            var attempt = student == null || Row("Quizzes", "Quiz_ID", quizId) == null ? null : QuizAttemptNow(quizId, (long?)student["Student_ID"]);
            if (attempt == null)
                return new List<QuizResult>();
            if ((string)attempt["Quiz_Status"] == "In Progress")
            {
                attempt["Quiz_Status"] = call["Message"];
                attempt["End_Time"] = DateTime.Now;
            }
            var quiz = Row("Quizzes", "Quiz_ID", quizId);
            var questions = QuizQuestionRows(quizId).ToList();
            var results = questions.Select(q =>
            {
                var result = q.ToObject<QuizResult>();
                result.Quiz_Name = (string)quiz["Quiz_Name"];
                result.Responsed_Option = OptionNo((string)QuizResponse(result.Quiz_Question_ID, (long?)student["Student_ID"])?["Response"]);
                result.Response = result.Responsed_Option == null ? null : (string)q["Option" + result.Responsed_Option];
                result.CorrectOption = OptionNo((string)q["Correct_Option"]);
                result.Marks = result.Responsed_Option != null && result.Responsed_Option == result.CorrectOption ? (int)q["Marks"] : 0;
                result.Total_Questions = questions.Count;
                result.Start_Time = (DateTime)attempt["Start_Time"];
                result.End_Date = (DateTime)attempt["End_Time"];
                result.Time_Taken = SpanText(result.End_Date.Value - result.Start_Time.Value);
                result.Quiz_Status = (string)attempt["Quiz_Status"];
                return result;
            }).ToList();
            results.ForEach(r => r.Marks_Obtained = results.Sum(x => x.Marks));
            results.ForEach(r => r.Status_Remarks = "Marks " + r.Marks_Obtained + " of " + (decimal)quiz["Total_Marks"]);
            return results;
        }

        // ---- ZensaVik Meet: today's lectures of the class that have a meeting; joining marks the student present ----

        List<Custom_Live_Lecture_Details> MobileApp_Api_ZensaVik_Meet_Student_GetLiveLEcturesToJoin(Call call)
        {
            var student = StudentOfUser(call.Long("User_ID"), call.Long("AY_ID"));
            if (student == null)
                return new List<Custom_Live_Lecture_Details>();
            return ClassLectures((long?)student["Class_ID"], Today).Select(l => (l, live: Row("LiveLectures", "Time_Table_ID", (long?)l["Time_Table_ID"])))
                .Where(x => x.live != null).Select(x =>
                {
                    var live = x.live.ToObject<Custom_Live_Lecture_Details>();
                    var lecture = StudentLecture(x.l);
                    live.AY_ID = (long?)student["AY_ID"];
                    live.Class_ID = lecture.Class_ID;
                    live.Class_Name = lecture.Class_Name;
                    live.Subject_Name = lecture.Subject_Name;
                    live.Employee_ID = lecture.Employee_ID;
                    live.Employee_Name = lecture.Employee_Name;
                    live.Date = lecture.Date;
                    live.Date_String = lecture.Date_String;
                    live.From_Time = (DateTime)x.l["From_Time"];
                    live.To_Time = (DateTime)x.l["To_Time"];
                    live.From_Time_String = lecture.From_Time_String;
                    live.To_Time_String = lecture.To_Time_String;
                    return live;
                }).ToList();
        }

        /// <summary>Marks the student present in a live lecture of the class; gives how many have joined it, 0 when not allowed.</summary>
        int MobileApp_Api_ZensaVik_Meet_Student_StudentJoined(Call call)
        {
            var student = Row("Students", "User_Id", call.Long("User_ID"));
            var lecture = Row("Lectures", "Time_Table_ID", call.Long("Time_Table_ID"));
            if (student == null || lecture == null || Row("LiveLectures", "Time_Table_ID", (long?)lecture["Time_Table_ID"]) == null
                || (long?)Row("Subjects", "Subject_ID", (long?)lecture["Subject_ID"])["Class_ID"] != (long?)student["Class_ID"])
                return 0;
            var studentId = (long?)student["Student_ID"];
            var mark = Rows("LectureAttendance").FirstOrDefault(a => (long?)a["Time_Table_ID"] == (long?)lecture["Time_Table_ID"] && (long?)a["Student_ID"] == studentId);
            if (mark == null)
                Add("LectureAttendance", new { Time_Table_ID = (long?)lecture["Time_Table_ID"], Student_ID = studentId, Status = "P" });
            else
                mark["Status"] = "P";
            return Rows("LectureAttendance").Count(a => (long?)a["Time_Table_ID"] == (long?)lecture["Time_Table_ID"] && (string)a["Status"] == "P");
        }

        // ---- Assignment: the class's assignments with the student's submission ----

        /// <summary>An assignment with its subject, class and teacher joined.</summary>
        Custom_AssignmentInfo AssignmentInfo(JObject row)
        {
            var info = row.ToObject<Custom_AssignmentInfo>();
            var subject = Row("Subjects", "Subject_ID", (long?)row["Sub_Subject_ID"]);
            var cls = Row("Classes", "Class_ID", info.Class_ID);
            var employee = Row("Employees", "Employee_ID", (long?)subject["Employee_ID"]);
            info.Subject_Name = (string)subject["Subject_Name"];
            info.Subject_Code = (string)subject["Subject_Code"];
            info.Subject_Type_Name = (string)subject["Subject_Type_Name"];
            info.Class_Name = (string)cls["Class_Name"];
            info.Program_ID = (long?)cls["Program_ID"];
            info.Program_Name = (string)cls["Program_Name"];
            info.Inst_ID = (long?)cls["Inst_ID"];
            info.Employee_ID = (long?)employee["Employee_ID"];
            info.Employee_Name = (string)employee["Employee_Name"];
            info.SubmissionStart_Date = DateText(info.Submission_Start_Date);
            info.SubmissionEnd_Date = DateText(info.Submission_End_Date);
            info.Upload_Path = info.Upload == null ? null : "Documents/Assignments/" + info.Upload;
            return info;
        }

        List<Custom_AssignmentInfo> MobileApp_Api_Assignment_GetStudentAssignments(Call call)
        {
            var student = Row("Students", "Student_ID", call.Long("Student_ID"));
            if (student == null)
                return new List<Custom_AssignmentInfo>();
            return Rows("Assignments").Where(a => (long?)a["Class_ID"] == (long?)student["Class_ID"] && (long?)a["AY_ID"] == call.Long("AY_ID")).Select(a =>
            {
                var info = AssignmentInfo(a);
                var submission = Rows("AssignmentSubmissions").FirstOrDefault(s => (long?)s["Assignment_ID"] == info.Assignment_ID && (long?)s["Student_ID"] == (long?)student["Student_ID"]);
                info.Status = submission == null ? (info.Submission_End_Date < Today ? "Not Submitted" : "Pending")
                    : (decimal?)submission["Marks_Obtained"] == null ? "Submitted" : "Marked " + (decimal?)submission["Marks_Obtained"] + " / " + info.Max_Marks;
                info.Show_Comments_Student = (bool?)submission?["Show_Comments_Student"] ?? false;
                info.Faculty_Comments = (string)submission?["Faculty_Comments"];
                info.Faculty_Comments_Date = (DateTime?)submission?["Faculty_Comments_Date"];
                return info;
            }).ToList();
        }

        // ---- Notices: the notices of the user's role, institute and year issued up to the date, newest first ----

        List<CustomNotices> MobileApp_Api_Notices_GetNotice_Role(Call call)
        {
            var userId = call.Long("User_Id");
            var day = call.Date("Date") ?? Today;
            // a student or parent sees the notices of the classes they are in, and those of every class
            var classes = Rows("Students").Where(s => (long?)s["User_Id"] == userId || (long?)Row("Guardians", "Guardian_ID", (long?)s["Guardian_ID"])?["User_Id"] == userId)
                .Select(s => (long?)s["Class_ID"]).ToList();
            var studentOrParent = classes.Count > 0;
            return Rows("Notices").Where(n => (long?)n["Inst_ID"] == call.Long("Inst_ID") && (long?)n["AY_ID"] == call.Long("AY_ID")
                    && n["Role_IDs"].Values<long>().Contains(call.Long("Role_ID") ?? 0) && ((DateTime)n["Notice_Issue_Date"]).Date <= day.Date
                    && ((long?)n["Class_ID"] == null || !studentOrParent || classes.Contains((long?)n["Class_ID"])))
                .OrderByDescending(n => (DateTime)n["Notice_Issue_Date"]).Select(n =>
                {
                    var notice = n.ToObject<CustomNotices>();
                    var cls = Row("Classes", "Class_ID", (long?)n["Class_ID"]);
                    var files = Rows("NoticeFiles").Count(f => (long?)f["Notice_ID"] == notice.Notice_ID);
                    notice.Role_ID = call.Long("Role_ID");
                    notice.Inst_FullName = (string)Row("Institutes", "Inst_ID", notice.Inst_ID)["Inst_FullName"];
                    notice.Academic_Year_Caption = (string)Row("AcademicYears", "AY_ID", notice.AY_ID)["Academic_Year_Caption"];
                    notice.Program_Name = (string)cls?["Program_Name"] ?? "All Programs";
                    notice.Class_Title_Name = (string)cls?["Class_Name"] ?? "All Classes";
                    notice.Notice_Issue_DateString = DateText(notice.Notice_Issue_Date);
                    notice.Download_Text = files == 0 ? "No Files!" : "Download " + files + " file(s)";
                    return notice;
                }).ToList();
        }

        List<NoticeFiles> MobileApp_Api_Notices_GetNoticeFile(Call call)
        {
            var files = As<NoticeFiles>(Rows("NoticeFiles").Where(f => (long?)f["Notice_ID"] == call.Long("Notice_ID")));
            files.ForEach(f =>
            {
                f.Notice_Title = (string)Row("Notices", "Notice_ID", f.Notice_ID)["Notice_Title"];
                f.Upload_File_Path = call.Base + "Documents/Notices/" + f.Upload_File;
            });
            return files;
        }
    }
}
