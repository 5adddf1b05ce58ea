/*
 * Holds a leave application id with the employee's institute, id, code and teaching category, all
 * nullable.
 */
namespace ZensaVik.Models
{
    public class Custom_HR_LeaveSummary
    {
        public long? Leave_Application_ID { get; set; }
        public long? Inst_ID { get; set; }
        public long? Employee_ID { get; set; }
        public string Employee_Code { get; set; }
        public string Teaching_Non_Teaching { get; set; }
    }
}
