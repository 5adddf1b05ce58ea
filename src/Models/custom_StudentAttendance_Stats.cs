/*
 * Holds one student's attendance entry: ids, name, a text Status, an Attendance_Date with
 * From_Time and To_Time, and a nullable Is_Absent flag kept apart from Status. No member is
 * computed from another.
 */
using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    public class custom_StudentAttendance_Stats
    {
        public Int64? Att_Student_ID { get; set; } //Int64 not null
        public Int64? Student_ID { get; set; } //Int64`null
        public string Student_Name { get; set; }
        public string Status { get; set; }
        public DateTime? From_Time { get; set; }
        public DateTime? To_Time { get; set; }
        public DateTime? Attendance_Date { get; set; }
        public Boolean? Is_Absent { get; set; }
        public Boolean? Is_Exception { get; set; }

    }
}
