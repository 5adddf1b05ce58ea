/*
 * Carries one row about an online class room lecture and one of its files in a single object:
 * fields such as OC_Room_Lecture_ID, subject, teacher, date and File_Count sit beside
 * OC_Lecture_File_ID, File_Upload and File_Number. Every property has a JsonProperty equal to its
 * own name, and all value-typed members are nullable.
 */
using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    public class Custom_Online_Class_Room_Files
    {
        [JsonProperty("OC_Room_Lecture_ID")]
        public long? OC_Room_Lecture_ID { get; set; }
        [JsonProperty("Sub_Subject_ID")]
        public long? Sub_Subject_ID { get; set; }
        [JsonProperty("Lecture_No")]
        public int? Lecture_No { get; set; }
        [JsonProperty("Employee_Name")]
        public string Employee_Name { get; set; }
        [JsonProperty("Class_Name")]
        public string Class_Name { get; set; }
        /// <summary>
        /// File_Count is supplied with the row; it is not counted from the file fields here.
        /// </summary>
        [JsonProperty("File_Count")]
        public int? File_Count { get; set; }
        [JsonProperty("Subject_Name")]
        public string Subject_Name { get; set; }
        [JsonProperty("Date")]
        public DateTime? Date { get; set; }
        [JsonProperty("Date_String")]
        public string Date_String { get; set; }
        [JsonProperty("Number")]
        public long? Number { get; set; }
        [JsonProperty("OC_Code")]
        public string OC_Code { get; set; }
        [JsonProperty("Inst_FullName")]
        public string Inst_FullName { get; set; }
        [JsonProperty("Program_Name")]
        public string Program_Name { get; set; }
        [JsonProperty("Topic_Covered")]
        public string Topic_Covered { get; set; }
        [JsonProperty("OC_Lecture_File_ID")]
        public long? OC_Lecture_File_ID { get; set; }
        [JsonProperty("File_Upload")]
        public string File_Upload { get; set; }
        [JsonProperty("File_Number")]
        public long? File_Number { get; set; }
        /// <summary>
        /// Active_Status is text rather than a bool, so it holds whatever string the source sends.
        /// </summary>
        [JsonProperty("Active_Status")]
        public string Active_Status { get; set; }
    }
}
