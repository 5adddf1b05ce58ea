/*
 * Maps a student's profile and summary from JSON: placement ids for institute, program, year and
 * class, identity and contact details, admission and category text, and counts of lectures,
 * attendance, submitted assignments and attended quizzes. Each property has a JsonProperty equal
 * to its own name, and every value-typed member is nullable, so keys missing from the response
 * leave null rather than a default. No field is derived from another.
 */
using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    public class StudentInfo
    {
        #region custom
        [JsonProperty("Online_Admission_ID")]
        public long? Online_Admission_ID { get; set; }
        [JsonProperty("Student_ID")]
        public long? Student_ID { get; set; }
        [JsonProperty("Allocation_ID")]
        public long? Allocation_ID { get; set; }
        [JsonProperty("Student_Name")]
        public string Student_Name { get; set; }
        [JsonProperty("Roll_No")]
        public string Roll_No { get; set; }
        [JsonProperty("GR_No")]
        public string GR_No { get; set; }
        [JsonProperty("Photo")]
        public string Photo { get; set; }
        [JsonProperty("Inst_ID")]
        public long? Inst_ID { get; set; }
        [JsonProperty("Specialization_ID")]
        public long? Specialization_ID { get; set; }
        [JsonProperty("AY_ID")]
        public long? AY_ID { get; set; }
        [JsonProperty("Program_ID")]
        public long? Program_ID { get; set; }
        [JsonProperty("Class_ID")]
        public long? Class_ID { get; set; }
        [JsonProperty("Inst_FullName")]
        public string Inst_FullName { get; set; }
        [JsonProperty("Class_Name")]
        public string Class_Name { get; set; }
        [JsonProperty("Program_Name")]
        public string Program_Name { get; set; }
        /// <summary>
        /// Number is an int? read from its own key, independent of the ids above.
        /// </summary>
        [JsonProperty("Number")]
        public int? Number { get; set; }
        [JsonProperty("Guardian_ID")]
        public long? Guardian_ID { get; set; }
        [JsonProperty("AY_Caption")]
        public string AY_Caption { get; set; }
        [JsonProperty("Software_Link")]
        public string Software_Link { get; set; }
        [JsonProperty("Top_Bar_Color")]
        public string Top_Bar_Color { get; set; }
        [JsonProperty("Specialization_Name")]
        public string Specialization_Name { get; set; }
        /// <summary>
        /// Gender and Gender_Name are separate keys; neither is filled from the other.
        /// </summary>
        [JsonProperty("Gender")]
        public string Gender { get; set; }
        [JsonProperty("Email_ID")]
        public string Email_ID { get; set; }
        [JsonProperty("Mobile_No")]
        public string Mobile_No { get; set; }
        [JsonProperty("Address")]
        public string Address { get; set; }
        /// <summary>
        /// Admitted_AY and Current_AY are text, while AY_ID above is numeric; the class does not
        /// link them.
        /// </summary>
        [JsonProperty("Admitted_AY")]
        public string Admitted_AY { get; set; }
        [JsonProperty("Current_AY")]
        public string Current_AY { get; set; }
        [JsonProperty("Admitted_Class")]
        public string Admitted_Class { get; set; }
        [JsonProperty("Caste_Category")]
        public string Caste_Category { get; set; }
        /// <summary>
        /// Specialization_Names is a single string distinct from Specialization_Name; it is not
        /// split into a list here.
        /// </summary>
        [JsonProperty("Specialization_Names")]
        public string Specialization_Names { get; set; }
        [JsonProperty("Blood_Group")]
        public string Blood_Group { get; set; }
        [JsonProperty("Nationality")]
        public string Nationality { get; set; }
        [JsonProperty("Caste")]
        public string Caste { get; set; }
        [JsonProperty("Photo_Path")]
        public string Photo_Path { get; set; }
        [JsonProperty("Is_Exception")]
        public Boolean? Is_Exception { get; set; }
        /// <summary>
        /// DOB is a nullable DateTime, while BirthDate is a separate string; reading one never
        /// fills the other.
        /// </summary>
        [JsonProperty("DOB")]
        public DateTime? DOB { get; set; }
        [JsonProperty("BirthDate")]
        public string BirthDate { get; set; }
        [JsonProperty("Gender_Name")]
        public string Gender_Name { get; set; }
        /// <summary>
        /// The today counts and the overall counts are four independent int? values; no percentage
        /// or consistency check is computed from them.
        /// </summary>
        [JsonProperty("Lectures_Today")]
        public int? Lectures_Today { get; set; }
        [JsonProperty("Lectures_Present_Today")]
        public int? Lectures_Present_Today { get; set; }
        [JsonProperty("Lectures")]
        public int? Lectures { get; set; }
        [JsonProperty("Lectures_Present")]
        public int? Lectures_Present { get; set; }
        /// <summary>
        /// AssignmentSubmitted and Quiz_Attended are plain counts, null when the key is absent.
        /// </summary>
        [JsonProperty("AssignmentSubmitted")]
        public int? AssignmentSubmitted { get; set; }
        [JsonProperty("Quiz_Attended")]
        public int? Quiz_Attended { get; set; }
        #endregion
    }
}
