/*
 * Holds one on-duty request with employee, visit address, timing, purpose, contact person,
 * approval and record-keeping fields. HR_OD_Duty_ID is a plain long that reads 0 when unset, while
 * every other value field is nullable. Custom_HR_OD_Requests carries the same id as long?, so
 * assigning from here to there is implicit, but the reverse needs a null check or cast.
 */
using System;

namespace ZensaVik.Models
{
    public class Tbl_HR_OD_Duty_Request
    {
        public long HR_OD_Duty_ID { get; set; }
        public Nullable<long> Inst_ID { get; set; }
        public Nullable<long> Employee_ID { get; set; }
        public string Employee_Code { get; set; }
        public string Employee_Name { get; set; }
        public string Designation { get; set; }
        public Nullable<System.DateTime> Request_Date { get; set; }
        public Nullable<System.DateTime> From_Date { get; set; }
        public Nullable<System.DateTime> To_Date { get; set; }
        /// <summary>
        /// From_Time and To_Time are full DateTime? values separate from From_Date and To_Date, and
        /// nothing ties the time part of one to the other.
        /// </summary>
        public Nullable<System.DateTime> From_Time { get; set; }
        public Nullable<System.DateTime> To_Time { get; set; }
        public string Building_Name { get; set; }
        public string Street_One { get; set; }
        public string Street_Two { get; set; }
        public Nullable<long> City_ID { get; set; }
        public Nullable<long> City_Area_ID { get; set; }
        public string Purpose { get; set; }
        public string Status { get; set; }
        public Nullable<long> Approved_By { get; set; }
        public Nullable<System.DateTime> Approve_Reject_Date { get; set; }
        public string Organization_Name { get; set; }
        public string Contact_Name { get; set; }
        public string Contact_Designation { get; set; }
        public string Contact_Person_Mobile_No { get; set; }
        public string Contact_Person_Email_ID { get; set; }
        public string File_Upload { get; set; }
        public string Approval_Rejection_Remarks { get; set; }
        public Nullable<System.DateTime> Creation_Date { get; set; }
        public Nullable<long> Created_By { get; set; }
        public Nullable<System.DateTime> Last_Updated_Date { get; set; }
        public Nullable<long> Last_Updated_By { get; set; }
        /// <summary>
        /// Delete_Flag is bool?, so null, false and true are three distinct states a reader must
        /// handle.
        /// </summary>
        public Nullable<bool> Delete_Flag { get; set; }
        public Nullable<System.DateTime> Delete_Date { get; set; }
        public string QualID { get; set; }
    }
}
