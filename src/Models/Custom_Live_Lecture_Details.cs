/*
 * Describes one live lecture session: its time-table, subject, class and teacher ids, the date and
 * time window as both DateTime values and preformatted strings, and attendance figures. The first
 * twenty properties carry JsonProperty names identical to the property names, and the nine after
 * them rely on Newtonsoft.Json's default name matching, so both groups read the same keys as their
 * names.
 */
using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    public class Custom_Live_Lecture_Details
    {
        [JsonProperty("AY_ID")]
        public long? AY_ID { get; set; } 
        [JsonProperty("Time_Table_ID")]
        public long? Time_Table_ID { get; set; } 
        /// <summary>
        /// Unlike the other ids here it is a string, so it is stored and compared as text;
        /// Newtonsoft.Json turns a numeric JSON value into its text form.
        /// </summary>
        [JsonProperty("Live_Lecture_ID")]
        public string Live_Lecture_ID { get; set; }
        [JsonProperty("Sub_Subject_ID")]
        public long? Sub_Subject_ID { get; set; }
        [JsonProperty("Class_ID")]
        public long? Class_ID { get; set; }
        [JsonProperty("Lecture_Count")]
        public int? Lecture_Count { get; set; }
        [JsonProperty("Employee_ID")]
        public long? Employee_ID { get; set; }
        [JsonProperty("Subject_Name")]  
        public string Subject_Name { get; set; }
        [JsonProperty("Date")]
        public DateTime? Date { get; set; }
        /// <summary>
        /// From_Time and To_Time are full DateTime values; the From_Time_String and To_Time_String
        /// fields below are separate and not derived from them.
        /// </summary>
        [JsonProperty("From_Time")]
        public DateTime? From_Time { get; set; }
        [JsonProperty("To_Time")]
        public DateTime? To_Time { get; set; }
        [JsonProperty("From_Time_String")]
        public string From_Time_String { get; set; }
        [JsonProperty("To_Time_String")]
        public string To_Time_String { get; set; }
        [JsonProperty("Employee_Name")]
        public string Employee_Name { get; set; }
        [JsonProperty("Inst_FullName")]
        public string Inst_FullName { get; set; }
        [JsonProperty("Program_Name")]
        public string Program_Name { get; set; }
        [JsonProperty("Date_String")]
        public string Date_String { get; set; }
        [JsonProperty("Class_Name")]
        public string Class_Name { get; set; }
        [JsonProperty("Total_Students")]
        public long? Total_Students { get; set; }
        /// <summary>
        /// Joined_Students is not checked against Total_Students; both are nullable and set
        /// independently.
        /// </summary>
        [JsonProperty("Joined_Students")]
        public long? Joined_Students { get; set; }
        /// <summary>
        /// No JsonProperty from here on; these bind by their own names, and a missing key leaves
        /// each of them null.
        /// </summary>
        public long? Online_Class_Room_Quiz_ID { get; set; }
        public string Notification_Content { get; set; }
        public string Date_SQL { get; set; }
        public string Address { get; set; }
        public string Time_Table_Email_IDs { get; set; }
        public string Modeof_Conduct { get; set; }
        public string MeetingLink { get; set; }
        public int? Attendance_Count { get; set; }
        public string Class_Batch_Name { get; set; }

    }
}
