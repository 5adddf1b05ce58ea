/*
 * Carries the fields of a new leave request. From_Date and To_Date are non-nullable, so they read
 * DateTime.MinValue when not set.
 */
using System;

namespace ZensaVik.Models
{
    public class HR_Leave_Application
    {
        public long? Leave_Allocation_ID { get; set; }
        public string Application_Content { get; set; }
        public string Day_Session_From { get; set; }
        public string Day_Session_To { get; set; }
        public string Half_Full_Day { get; set; }
        public DateTime From_Date { get; set; }
        public DateTime To_Date { get; set; }
        public long? User_ID { get; set; }
    }
}
