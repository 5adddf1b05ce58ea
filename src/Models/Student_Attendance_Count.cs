/*
 * Pairs a Status label with a double Count that stays 0 when the key is absent.
 */
using Newtonsoft.Json;

namespace ZensaVik.Models
{
    public class Student_Attendance_Count
    {
        [JsonProperty("Status")]
        public string Status { get; set; }
        [JsonProperty("Count")]
        public double Count { get; set; }
    }
}
