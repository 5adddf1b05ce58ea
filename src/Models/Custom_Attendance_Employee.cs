/*
 * Holds one employee's attendance for a single day as a flat record: punch times, hour and
 * lateness text, status and colour strings, and ids linking the day to a holiday, weekly off,
 * comp-off, leave or work-from-home entry. Every field is nullable or a string, so a fresh
 * instance has nothing set.
 */
using System;

namespace ZensaVik.Models
{
    public class Custom_Attendance_Employee
    {
        public long? Att_Employee_ID { get; set; }
        public long? WFH_Application_ID { get; set; }
        public long? Employee_ID { get; set; }
        public long? Department_ID { get; set; }
        public long? Designation_ID { get; set; }
        public string Teaching_Non_Teaching { get; set; }
        /// <summary>
        /// Month is a string, while Year and Date_Only are int?, and all three are independent of
        /// Attendance_Date. Nothing here derives one from another, so a caller that changes the
        /// date must update them too.
        /// </summary>
        public string Month { get; set; }
        public int? Year { get; set; }
        public DateTime? Attendance_Date { get; set; }
        public string Employee_Name { get; set; }
        public string Date_String { get; set; }
        public string Total_Hours_Time_Format { get; set; }
        public int? Date_Only { get; set; }
        public string From_Time_String { get; set; }
        public string To_Time_String { get; set; }
        public string CompOff_Applicable { get; set; }
        public string Status { get; set; }
        public string Status_Color { get; set; }
        public string ForeColor { get; set; }
        public bool? Is_Holiday { get; set; }
        public bool? Is_Absent { get; set; }
        public string Reason_For_Late { get; set; }
        public string Late_By { get; set; }
        public string EG_By { get; set; }
        public string Shift_Name { get; set; }
        public long? WeeklyOff_ID { get; set; }
        public long? Holiday_ID { get; set; }
        public long? Comp_Off_ID { get; set; }
        public long? Leave_Application_ID { get; set; }
        public string Last_Modified_Date { get; set; }
        public string Last_Modified_Time { get; set; }
        public string Last_Modified_By { get; set; }
        public long? Enrollment_ID { get; set; }
        /// <summary>
        /// FirstPunchoftheDay and LastPunchoftheDay are DateTime? values kept separately from the
        /// From_Time_String and To_Time_String text.
        /// </summary>
        public DateTime? FirstPunchoftheDay { get; set; }
        public DateTime? LastPunchoftheDay { get; set; }
        public DateTime? LogDate { get; set; }
        public string Late_Deduction { get; set; }
        public bool? Is_Exception { get; set; }
        public string Exception_Message { get; set; }
    }
}
