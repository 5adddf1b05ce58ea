/*
 * Holds one leave-type balance row for an employee and leave year. The assigned, taken, balance
 * and pending amounts are decimal?, so values like 0.5 fit.
 */
using System;

namespace ZensaVik.Models
{
    public class LeaveBalanceSummary
    {
        public long? Inst_ID { get; set; }
        public long? Leave_Allocation_ID { get; set; }
        public long? Leave_Type_ID { get; set; }
        public long? Employee_ID { get; set; }
        public long? HR_Leave_Year_ID { get; set; }
        public string Employee_Code { get; set; }
        public string Employee_Name { get; set; }
        public DateTime? From_Date { get; set; }
        public DateTime? To_Date { get; set; }
        public string From_Date_String { get; set; }
        public string To_Date_String { get; set; }
        /// <summary>
        /// Balanced is stored on its own, and nothing here keeps it equal to Assigned minus Taken.
        /// </summary>
        public decimal? Assigned { get; set; }
        public decimal? Taken { get; set; }
        public decimal? Balanced { get; set; }
        public decimal? Pending_ForApproval { get; set; }
        /// <summary>
        /// SP_Leave_Allocation_ID is a string, separate from the long? Leave_Allocation_ID.
        /// </summary>
        public string SP_Leave_Allocation_ID { get; set; }

        public string Leave_Type { get; set; }
        public string Leave_Type_Short_Name { get; set; }
    }
}
