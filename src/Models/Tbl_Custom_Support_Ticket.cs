/*
 * Defines two small selectable list entries, a month by name and a year by number, each with a
 * Selected flag, plus a support ticket record. The ticket's only rule is the Required attribute on
 * Issue_Code; every other ticket field is nullable or a string.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ZensaVik.Models
{
    public class Months
    {
        public string Month { get; set; }
        public bool Selected { get; set; }
    }

    public class Years
    {
        public long? Year { get; set; }
        public bool Selected { get; set; }
    }

    public class Custom_Support_Ticket
    {
        public string Issue_Details { get; set; }
        public DateTime? Status_Date { get; set; }
        public string Support_Executive_Name { get; set; }
        public long? ZensaVik_Support_ID { get; set; }
        public string Severity { get; set; }
        public string Priority { get; set; }
        public string Priority_Color { get; set; }
        public bool? Is_Urgent { get; set; }
        /// <summary>
        /// With AllowEmptyStrings set to false, DataAnnotations validation rejects null, empty and
        /// whitespace-only values, so "  " fails while "A1" passes. The check runs only when a
        /// validator evaluates the object.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "This field is required")]
        public string Issue_Code { get; set; }
        public string Status { get; set; }
        public Nullable<System.DateTime> Closed_Date { get; set; }
        public Nullable<int> User_Id { get; set; }
        public string User_Name { get; set; }
        public string User_Name_Issue { get; set; }
        public string Close_Remarks { get; set; }
        public string Email_ID { get; set; }
        public Nullable<int> Role_ID { get; set; }
        public string Role_Name { get; set; }
        public string Module_Name { get; set; }
        public Nullable<int> Created_By { get; set; }
        
        public string Issue_Date_String { get; set; }
        public Nullable<System.DateTime> Issue_Date { get; set; }
    }
}
