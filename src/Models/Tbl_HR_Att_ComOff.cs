/*
 * Defines two comp-off records: ApplicableCompOff describes an attendance day with its hours and
 * applicable-hour settings, and CompOffApplications holds a filed request with approval fields.
 * Some shared names differ in type, so copying between them needs conversion; for example,
 * Attendance_Date is a string in the first and DateTime? in the second.
 */
using System;

namespace ZensaVik.Models
{
    public class ApplicableCompOff
    {
        public long? Employee_ID { get; set; }
        public long? Att_Employee_ID { get; set; }
        public string Attendance_Status { get; set; }
        public DateTime? From_Date { get; set; }
        public DateTime? To_Date { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string Attendance_Date { get; set; }
        /// <summary>
        /// Total_Hours is decimal? while both COFF_Applicable_Hours fields are int?, so comparing
        /// them promotes the int to decimal. FromDate and ToDate are strings kept apart from
        /// From_Date and To_Date.
        /// </summary>
        public decimal? Total_Hours { get; set; }
        public int? COFF_Applicable_Hours { get; set; }
        public int? COFF_Applicable_Hours_Half_Day { get; set; }
        public string Half_Full_Day { get; set; }
    }

    public class CompOffApplications
    {
        /// <summary>
        /// Comp_Off_ID is a plain long, so an unset record reads 0 rather than null.
        /// </summary>
        public long Comp_Off_ID { get; set; }
        public long? Inst_ID { get; set; }
        public long? Employee_ID { get; set; }
        public long? Att_Employee_ID { get; set; }
        public string Half_Full_Day { get; set; }
        public string Day_Session { get; set; }
        public string Attendance_Status { get; set; }
        public DateTime? Attendance_Date { get; set; }
        public string Employee_Code { get; set; }
        public string Employee_Name { get; set; }
        public string Application_Content { get; set; }
        public DateTime? Application_Date { get; set; }
        public DateTime? From_Date { get; set; }
        public DateTime? To_Date { get; set; }
        public decimal? Numberof_Days { get; set; }
        public string Status { get; set; }
        public long? Authority_ID { get; set; }
        public DateTime? Approval_Date { get; set; }
        public long? Handover_Employee_ID { get; set; }
        public string Handover_Employee_Name { get; set; }
        public string Approval_Rejection_Remarks { get; set; }
    }
}
