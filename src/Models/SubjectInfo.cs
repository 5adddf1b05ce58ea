namespace ZensaVik.Models
{
    /// <summary>
    /// A subject an employee teaches, with the class it is taught to.
    /// </summary>
    public class SubjectInfo
    {
        public string Class_Name { get; set; }
        public string Sub_Subject_Code { get; set; }
        public string Subject_Name { get; set; }
        public string Subject_Type_Name { get; set; }
    }
}
