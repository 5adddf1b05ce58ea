/*
 * Summarises one payslip: employee, issue date and net pay. Month is text and Year is long?, and
 * Total_Days is decimal? so part-days fit beside the int? Days_InMonth.
 */
using System;

namespace ZensaVik.Models
{
    public class Payroll_PaySlip_Info
    {
        public long? PaySlip_ID { get; set; }
        public long? HR_Leave_Year_ID { get; set; }
        public long? Employee_ID { get; set; }
        public string Employee_Code { get; set; }
        public string Employee_Name { get; set; }
        public DateTime? Issue_Date { get; set; }
        public decimal? NetPay { get; set; }
        public string Month { get; set; }
        public long? Year { get; set; }
        public int? Days_InMonth { get; set; }
        public decimal? Total_Days { get; set; }
    }
}
