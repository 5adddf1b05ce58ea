using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    /// <summary>
    /// Exam timetable row per subject, with display colours.
    /// </summary>
    public class Custom_Exam_Schedule
    {
        public Int64? Exam_Schedule_ID { get; set; } //Int64 not null
        public Int64? Sub_Subject_ID { get; set; } //Int64 not null
        public DateTime? Date { get; set; }
        /// <summary>
        /// TimeSpan values, so each is a time of day with no date part; Date holds the date.
        /// </summary>
        public TimeSpan? Start_Time { get; set; } //TimeSpan not null
        public TimeSpan? End_Time { get; set; } //TimeSpan not null
        public string Subject_Name { get; set; } //nvarchar
        public string Subject_Short_Title { get; set; } //nvarchar
        public string Date_String { get; set; } //nvarchar
        public string Syllabus { get; set; } //nvarchar
        public string Session_Type { get; set; } //nvarchar
        public string Sub_Subject_Code { get; set; } //nvarchar
        public int? Subject_Order { get; set; } //int null
        public int? Sub_Subject_Credit_Point { get; set; } //int null
        public string Exam_Name { get; set; } //nvarchar null
        public string Class_Name { get; set; } //nvarchar null
        public Int64? Class_ID { get; set; } //Int64 null
        public string Program_Name { get; set; } //nvarchar null
        public Boolean? Is_Exception { get; set; }
        public string Exception_Message { get; set; }
        public string Time_String { get; set; }
        #region
        /// <summary>
        /// Display colours chosen for each row on the client side.
        /// </summary>
        public string Background_Color { get; set; }
        public string Foreground { get; set; }

        #endregion
    }
}
