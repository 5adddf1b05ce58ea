using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    /// <summary>
    /// One academic year row; the trailing comments record the server column types.
    /// </summary>
    public class CurrentAYList
    {
        /// <summary>
        /// Nullable here even though the column is marked not null, so a missing key still reads
        /// cleanly.
        /// </summary>
        [JsonProperty("AY_ID")]
        public long? AY_ID { get; set; } //long not null
        [JsonProperty("Academic_Year_Caption")]
        public string Academic_Year_Caption { get; set; } //nvarchar not null
        [JsonProperty("Start_Date")]
        public DateTime? Start_Date { get; set; } //datetime null
        /// <summary>
        /// The column is a bit, but it arrives as a nullable int, 0 or 1.
        /// </summary>
        [JsonProperty("Admission_AY")]
        public int? Admission_AY { get; set; } //Bit null
    }
}
