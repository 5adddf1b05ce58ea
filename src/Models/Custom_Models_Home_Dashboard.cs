/*
 * Property-only data holders with no logic: per-employee attendance rows with their department and
 * designation, a status-and-count pair, header settings for a role, and login screen texts and
 * logo. Three of them carry an Is_Exception flag and Exception_Message, so a failure can travel in
 * the same object as the data.
 */
using System;

namespace ZensaVik.Models
{
    public class Custom_Employee_Attendance
    {
        /// <summary>
        /// The date is nullable, so a row can leave it unset. DateString is a separate text field
        /// that nothing here keeps in step with it.
        /// </summary>
        public DateTime? Attendance_Date { get; set; }
        public long? Employee_ID { get; set; }
        public string Status { get; set; }
        public long? Department_ID { get; set; }
        public long? Enrollment_ID { get; set; }
        public long? Designation_ID { get; set; }
        public string Employee_Name_FL { get; set; }
        public string Department_Name { get; set; }
        public string Designation { get; set; }
        public string Inst_FullName { get; set; }
        public bool? Is_Exception { get; set; }
        public string Exception_Message { get; set; }
        public string DateString { get; set; }

    }

        public class Custom_Employee_Attendance_Summary
    {
        public string Status { get; set; }
        /// <summary>
        /// This is a double, not an integer, so a count can hold a fractional value.
        /// </summary>
        public double Count { get; set; }
    }

    public class Custom_App_Home_Settings
    {
        public long? App_Header_Settings_ID { get; set; }
        public int? Role_ID { get; set; }
        public string Header_Text { get; set; }
        public string Header_Image { get; set; }
        public string Header_Image_FullPath { get; set; }
        public bool? Is_Exception { get; set; }
        public string Exception_Message { get; set; }
    }
    public class VelveVik_LoginPage
    {
        public long? App_Login_Screen_Settings_ID { get; set; }
        public string Header_Text_One { get; set; }
        public string Header_Text_Two { get; set; }
        public string Login_Logo { get; set; }
        public string Login_Logo_Path { get; set; }
        public string Login_Text { get; set; }
        public bool? Is_Exception { get; set; }
        public string Exception_Message { get; set; }
    }


}
