/*
 * Holds a guardian's id, full name, mobile number and email with a student name and a linked
 * nullable user id and user name.
 */
namespace ZensaVik.Models
{
    using System;

    public class GuardianInfo
    {
        public Int64? Guardian_ID { get; set; }
        public string Full_Name { get; set; }
        public string Mobile_No { get; set; }
        public string Email_ID { get; set; }
        public string Student_Name { get; set; }
        public int? User_Id { get; set; }
        public string User_Name { get; set; }
    }
}
