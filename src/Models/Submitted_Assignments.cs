namespace ZensaVik.Models
{
    /// <summary>
    /// One student's submission of an assignment, with the marks once they are entered.
    /// </summary>
    public class Submitted_Assignments
    {
        public long? Assignment_Marks_ID { get; set; }
        public long? Assignment_ID { get; set; }
        public string Student_Name { get; set; }
        public string GR_No { get; set; }
        public string Roll_No { get; set; }
        public string Submission_DateString { get; set; }
        public string Submission_Text { get; set; }
        public decimal? Marks_Obtained { get; set; }
        public string Submitted_File { get; set; }
    }
}
