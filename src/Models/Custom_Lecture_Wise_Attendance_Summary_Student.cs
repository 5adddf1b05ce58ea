/*
 * Flattens lecture attendance data into one row shape: the lecture's ids, subject, teacher and
 * times, class and subject totals, present counts and percentage, and per-student fields such as
 * name, roll number and Status. It has no JSON attributes and no logic, so every field holds
 * whatever its producer sets and none is computed from another.
 */
using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    public class Custom_Lecture_Wise_Attendance_Summary_Student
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
        /// Absent roll numbers are kept as one string, not a collection.
        /// </summary>
        public string Absent_Roll_No { get; set; }
        public int? Present_Count_Lecture { get; set; }
        public string Subject_Name { get; set; }
        /// <summary>
        /// Stored as given; the class does not derive it from Present_Count_Lecture and the student
        /// totals.
        /// </summary>
        public decimal? Percentage_Attendance { get; set; }
        public string From_Time_String { get; set; }
        public string To_Time_String { get; set; }
        public string Employee_Name { get; set; }
        public int? Attendance_Lecture_Entry_Count { get; set; }
        public string Status { get; set; }  /*bit,0,1*/
        public string Student_Name { get; set; }
        public string GR_No { get; set; }
        public string Roll_No { get; set; }
        public long? Student_ID { get; set; }
        public long? Allocation_ID { get; set; }
        public string Extra_Activities_Conducted { get; set; }
        public string Topics_Covered { get; set; }
        /// <summary>
        /// Date, Date_String and Date_String_Two are independent fields; setting one does not
        /// update the others.
        /// </summary>
        public DateTime? Date { get; set; }
        public string Date_String_Two { get; set; }
        public long? Class_Batch_ID { get; set; }
        public string BG_Color { get; set; }
        public string Today_Tomorrow { get; set; }
        public int? Lecture_No { get; set; }
        public string Schedule_Type { get; set; }
        public string Time_Remaining { get; set; }
        /// <summary>
        /// From_Time is a DateTime? kept apart from From_Time_String above; neither is produced
        /// from the other here.
        /// </summary>
        public DateTime? From_Time { get; set; }
        public string Lecture_No_String { get; set; }
    }
}
