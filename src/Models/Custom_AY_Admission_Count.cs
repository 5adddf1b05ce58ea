/*
 * Reads JSON key AY_Count into Count, a non-nullable double that stays 0 when the key is absent.
 */
using Newtonsoft.Json;

namespace ZensaVik.Models
{
    public class Custom_AY_Admission_Count
    {
        [JsonProperty("AY_Count")]
        public double Count { get; set; }
        public string Inst_Title { get; set; }
    }
}
