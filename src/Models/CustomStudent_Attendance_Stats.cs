/*
 * Carries one student's attendance counts for a month and year, together with name, photo and
 * exception fields, as nullable values read from JSON keys of the same names.
 */
using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    public class CustomStudent_Attendance_Stats
    {
        /// <summary>
        /// Each count is an independent long?; the class does not check or derive any of them from
        /// the others.
        /// </summary>
        [JsonProperty("Possible_Sessions")]
        public long? Possible_Sessions { get; set; }
        [JsonProperty("Present_Count")]
        public long? Present_Count { get; set; }
        [JsonProperty("UnAuthorized_Absent_Count")]
        public long? UnAuthorized_Absent_Count { get; set; }
        [JsonProperty("Late_Count")]
        public long? Late_Count { get; set; }
        [JsonProperty("Authorized_Absent_Count")]
        public long? Authorized_Absent_Count { get; set; }
        [JsonProperty("Student_Name")]
        public string Student_Name { get; set; }
        /// <summary>
        /// Month is text while Year is a nullable number; nothing here combines them into the
        /// MonthYear field below.
        /// </summary>
        [JsonProperty("Month")]
        public string Month { get; set; }
        [JsonProperty("Year")]
        public int? Year { get; set; }
        [JsonProperty("Absent_Count")]
        public long? Absent_Count { get; set; }
        [JsonProperty("Student_ID")]
        public long? Student_ID { get; set; }
        [JsonProperty("Photo")]
        public string Photo { get; set; }
        [JsonProperty("Is_Exception")]
        public Boolean? Is_Exception { get; set; }
        [JsonProperty("Exception_Message")]
        public string Exception_Message { get; set; }
        /// <summary>
        /// The five properties from here down have no JsonProperty; Newtonsoft.Json still binds
        /// them by property name, so they are filled only if the JSON has matching keys.
        /// </summary>
        public string Photo_Path { get; set; }
        public string MonthYear { get; set; }
        public DateTime? From_Time { get; set; }
        public DateTime? To_Time { get; set; }
        public string Attendance_Date_String { get; set; }
    }
}
