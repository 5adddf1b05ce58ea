/*
 * Defines three flat records for academic reporting: a per-lecture attendance summary, an
 * assignment record with subject, marks and submission window, and a session plan row. Every
 * stored field is a nullable value or a string, so a fresh object reads null throughout rather
 * than zero or false. The only logic is Group_Batch_Name, which joins two other fields of the
 * assignment record on each read. The classes do not reference one another and only share field
 * names such as Inst_ID, Program_ID and AY_ID.
 */
using System;

namespace ZensaVik.Models
{
    /// <summary>
    /// One row per lecture. Total_Students_Class, Total_Students_Subject, Present_Count_Lecture,
    /// Total_Absent and Percentage_Attendance are each stored separately, so nothing here derives
    /// the percentage or the absent count from the others.
    /// </summary>
    public class Custom_Lecture_Wise_Attendance_Summary
    {
        public long? Inst_ID { get; set; }
        public long? Program_ID { get; set; }
        public long? AY_ID { get; set; }
        public long? Time_Table_ID { get; set; }
        public long? Employee_ID { get; set; }
        public long? Class_ID { get; set; }
        public string Inst_FullName { get; set; }
        public string Program_Name { get; set; }
        public string Date_String { get; set; }
        public string Class_Name { get; set; }
        public long? Sub_Subject_ID { get; set; }
        public long? Total_Students_Class { get; set; }
        public long? Total_Students_Subject { get; set; }
        /// <summary>
        /// Absent roll numbers are held as one string rather than a list, so counting them means
        /// parsing the text.
        /// </summary>
        public string Absent_Roll_No { get; set; }
        public int? Present_Count_Lecture { get; set; }
        public string Subject_Name { get; set; }
        public decimal? Percentage_Attendance { get; set; }
        public string From_Time_String { get; set; }
        public string To_Time_String { get; set; }
        public string Employee_Name { get; set; }
        public int? Attendance_Lecture_Entry_Count { get; set; }
        public string Status { get; set; }
        public string Topics_Covered { get; set; }
        public string ColorScheme_SubjectType { get; set; }
        public string Time_String { get; set; }
        public string Subject_Type_Name { get; set; }
        public string Sub_Subject_Code { get; set; }
        public string Status_Color { get; set; }
        public int? Total_Absent { get; set; }
        public string Class_Batch_Name { get; set; }
    }

    /// <summary>
    /// Assignment record combining ids, display names, dates and marks. Group_Batch_Name is its
    /// only read-only member and has no backing field.
    /// </summary>
    public class Custom_AssignmentInfo
    {
        public long? Inst_ID { get; set; }
        public long? Program_ID { get; set; }
        public long? AY_ID { get; set; }
        public long? Class_ID { get; set; }
        public long? Class_Title_ID { get; set; }
        public long? Division_Title_ID { get; set; }
        public long? Assignment_Group_ID { get; set; }
        public long? Subject_Title_ID { get; set; }
        public long? Assignment_Type_ID { get; set; }
        public long? Lesson_ID { get; set; }
        public string Assignment_Title { get; set; }
        public string Class_Title_Name { get; set; }
        public string Division_Name { get; set; }
        public string Group_Name { get; set; }
        public string Subject_Name { get; set; }
        public string Assignment_Type_Name { get; set; }
        public string Program_Name { get; set; }
        public string Specialization_Name { get; set; }
        public string Class_Name { get; set; }
        /// <summary>
        /// Concatenates on every read with no separator. C# treats a null operand as empty, so "G1"
        /// and "B2" give "G1B2", "G1" with a null Class_Batch_Name gives "G1", and two nulls give
        /// an empty string rather than null.
        /// </summary>
        public string Group_Batch_Name { get { return Group_Name + Class_Batch_Name; } }
        /// <summary>
        /// Pairs a nullable flag with message text on the same record, so a reader must treat a
        /// null Is_Exception as distinct from false.
        /// </summary>
        public bool? Is_Exception { get; set; }
        public string Exception_Message { get; set; }
        public string Inst_FullName { get; set; }
        public string Program_Caption { get; set; }
        public string Class_Caption { get; set; }
        public long? Assignment_ID { get; set; }
        public string Upload { get; set; }
        public string Upload_Path { get; set; }
        /// <summary>
        /// Submission_Start_Date and Submission_End_Date are DateTime? values, while
        /// SubmissionStart_Date, SubmissionEnd_Date and the two time-string fields are separate
        /// strings. No member keeps them consistent, so a change to one must be made to its text
        /// twin by hand.
        /// </summary>
        public DateTime? Assignment_Date { get; set; }
        public DateTime? Submission_Start_Date { get; set; }
        public DateTime? Submission_End_Date { get; set; }
        public string Download_Text { get; set; }
        public string Assignment_Text { get; set; }
        public string Status { get; set; }
        public string SubmissionStart_Date { get; set; }
        public string SubmissionEnd_Date { get; set; }
        public string Submission_From_Time_String { get; set; }
        public string Submission_To_Time_String { get; set; }
        public long? Employee_ID { get; set; }
        public long? Submitted_Count { get; set; }
        public string Employee_Name { get; set; }
        public string ColorScheme_SubjectType { get; set; }
        public long? Sub_Subject_ID { get; set; }
        public long? Main_Subject_ID { get; set; }
        public long? Semester_ID { get; set; }
        public string Subject_Code { get; set; }
        public string Sub_Subject_Code { get; set; }
        /// <summary>
        /// Target, minimum and maximum marks are independent decimal? values, so fractional marks
        /// such as 7.5 are kept exactly. Any ordering among them depends on whoever sets them.
        /// </summary>
        public decimal? Target_Marks { get; set; }
        public decimal? Min_Marks { get; set; }
        public decimal? Max_Marks { get; set; }
        public bool? Show_Comments_Student { get; set; }
        public DateTime? Faculty_Comments_Date { get; set; }
        public string Faculty_Comments { get; set; }
        public string Subject_Type_Name { get; set; }
        public string Faculty_Email_ID { get; set; }
        public string Semester_Name { get; set; } 
        public int? AssignedTo { get; set; }
        public long? Class_Batch_ID { get; set; }
        public int? PendingForMarks { get; set; }
        public string Instructions { get; set; }
        public string Class_Batch_Name { get; set; }
    }

    /// <summary>
    /// Session plan row tying employee and subject ids to topic text. Topics, Course_Outcome and
    /// Learning_Outcome are each a single free string.
    /// </summary>
    public class Custom_Session_Plan_Details
    {
        public long? Session_Plan_ID { get; set; }
        public long? Inst_ID { get; set; }
        public long? Program_ID { get; set; }
        public long? AY_ID { get; set; }
        public long? Employee_ID { get; set; }
        public long? Subject_Title_ID { get; set; }
        public long? Main_Subject_ID { get; set; }
        public long? Sub_Subject_ID { get; set; }
        public string Code { get; set; }
        public long? Number { get; set; }
        public string Employee_Name { get; set; }
        public string Topics { get; set; }
        public string Course_Outcome { get; set; }
        public string Subject_Name { get; set; }
        public string Program_Name { get; set; }
        public string Inst_FullName { get; set; }
        public string Class_Name { get; set; }
        public string Academic_Year_Caption { get; set; }
        public string Semester_Name { get; set; }
        public string Learning_Outcome { get; set; }
        public string ColorScheme_SubjectType { get; set; }
    }
}
