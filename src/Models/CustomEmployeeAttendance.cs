/*
 * Holds one attendance row that has both employee fields and student fields, with punch times,
 * hours, lateness text and absence. Every field is nullable or a string, so a new instance starts
 * with all nulls.
 */
using System;

namespace ZensaVik.Models
{
    public class CustomEmployeeAttendance
    {
        public long? Att_Employee_ID { get; set; }
        public long? Employee_ID { get; set; }
        public string Employee_Name { get; set; }
        public string Employee_Code { get; set; }
        public DateTime? Attendance_Date { get; set; }
        /// <summary>
        /// From_Time and To_Time are stored apart from From_Time_String and To_Time_String, and
        /// Total_Hours apart from Total_Hours_Time_Format, so setting one never updates its twin.
        /// </summary>
        public DateTime? From_Time { get; set; }
        public DateTime? To_Time { get; set; }
        public string Status { get; set; }
        public decimal? Total_Hours { get; set; }
        public string Total_Hours_Time_Format { get; set; }
        public string EarlyGoingBy { get; set; }
        public string LateByTime { get; set; }
        public bool? Is_Absent { get; set; }
        public string Late_Deduction { get; set; }
        public long? Student_ID { get; set; }
        public string Student_Name { get; set; }
        public string GR_No { get; set; }
        public string Shift_Name { get; set; }
        public string From_Time_String { get; set; }
        public string To_Time_String { get; set; }
        public string Profile_URL { get; set; }
    }
}
