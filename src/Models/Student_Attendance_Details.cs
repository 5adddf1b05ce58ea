/*
 * Holds one student's attendance entry for a lecture, with both a nullable Is_Absent and a plain
 * bool Is_Absent_Check. The two are independent: the bool reads false when unset, the nullable one
 * reads null, and nothing keeps them in step. Delete_Flag is also a plain bool that defaults to
 * false.
 */
using System;

namespace ZensaVik.Models
{
    public class Student_Attendance_Details
    {
        public long? Att_Student_Lecture_ID { get; set; }
        public long? Student_ID { get; set; }
        public long? Allocation_ID { get; set; }
        public string Student_Name { get; set; }
        public string GR_No { get; set; }
        public string Roll_No { get; set; }
        public decimal? Total_Hours { get; set; }
        public bool? Is_Absent { get; set; }
        public bool Is_Absent_Check { get; set; }
        public long? Att_Absent_Reason_ID { get; set; }
        public string Status { get; set; }
        public DateTime? From_Time { get; set; }
        public DateTime? To_Time { get; set; }
        public long? Details_ID { get; set; }
        public bool Delete_Flag { get; set; }
        public long? Class_ID { get; set; }
        public int? Number { get; set; }
        public string From_TimeString { get; set; }
        public string To_TimeString { get; set; }
        public long? Time_Table_ID { get; set; }
    }
}
