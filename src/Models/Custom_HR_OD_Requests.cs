/*
 * Holds a display row for an on-duty request. Its ids are nullable, and its dates and times are
 * preformatted strings such as From_Time24 rather than DateTime values, so any date arithmetic
 * needs parsing first.
 */
using System;

namespace ZensaVik.Models
{
    public class Custom_HR_OD_Requests
    {
        public Nullable<long> HR_OD_Duty_ID { get; set; }
        public Nullable<long> Employee_ID { get; set; }
        public string Status { get; set; }
        public string From_Date_String { get; set; }
        public string To_Date_String { get; set; }
        public string From_Time24 { get; set; }
        public string To_Time24 { get; set; }
        public string Approved_By_Name { get; set; }
        public string Organization_Name { get; set; }
        public string Purpose { get; set; }
        public string Contact_Person_Mobile_No { get; set; }
        public string Contact_Designation { get; set; }
    }
}
