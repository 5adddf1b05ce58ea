/*
 * Holds an employee's Int64 id, code and name alongside a separate int user id and user name, both
 * ids nullable.
 */
using System;

namespace ZensaVik.Models
{
    public class Custom_Employee
    {
        public Int64? Employee_ID { get; set; } //Int64 not null
        public string Employee_Code { get; set; }
        public string Employee_Name { get; set; }
        public int? User_Id { get; set; }
        public string User_Name { get; set; }

    }
}
