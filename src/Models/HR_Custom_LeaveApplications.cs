/*
 * Holds a leave application with its dates, session choices, approval fields and employee details.
 * From_Date and To_Date are non-nullable DateTime, so an unset value reads DateTime.MinValue
 * rather than null, unlike every other value-type field here. It includes every field of
 * HR_Leave_Application under the same name and type, so a name-based copy needs no conversion.
 */
using System;

namespace ZensaVik.Models
{
   public class HR_Custom_LeaveApplications
    {
        public long? Leave_Application_ID { get; set; }
        public long? Employee_ID { get; set; }
        public DateTime From_Date { get; set; }
        public DateTime To_Date { get; set; }
        public long? HR_Leave_Policy_ID { get; set; }
        public long? Leave_Allocation_ID { get; set; }
        public long? Authority_ID { get; set; }
        public string Status { get; set; }
        public string Application_Content { get; set; }
        public string Day_Session_From { get; set; }
        public string Half_Full_Day { get; set; }
        public DateTime? Application_Date { get; set; }
        public DateTime? Approval_Date { get; set; }
        public string Approval_Rejection_Remarks { get; set; }
        public string Day_Session_To { get; set; }
        public long? Handover_Employee_ID { get; set; }
        public string Handover_Employee_Name { get; set; }
        /// <summary>
        /// Numberof_Days is decimal?, so it can hold a fractional count such as 1.5. It is stored
        /// as given, not computed from the dates.
        /// </summary>
        public decimal? Numberof_Days { get; set; }
        public string From_Date_String { get; set; }
        public string To_Date_String { get; set; }
        public string Leave_Year_Caption { get; set; }
        public string Department_Name { get; set; }
        public string Employee_Code { get; set; }
        public string Employee_Name { get; set; }
        public string Leave_Type { get; set; }
        public string Leave_Type_Short_Name { get; set; }
        public long? User_ID { get; set; }
    }
}
