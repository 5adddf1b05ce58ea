/*
 * Maps an institute's profile from JSON: institute and trust ids, names and codes, address lines,
 * contact details, logos and links, display colors, and totals such as Total_Collection. Each
 * property carries a JsonProperty whose name equals the property name, all inside one region.
 * Apart from Number, every value-typed member is nullable, so keys missing from the response leave
 * null.
 */
using Newtonsoft.Json;

namespace ZensaVik.Models
{
    public class InstituteInfo
    {
        #region for helplink
        [JsonProperty("Inst_ID")]
        public long? Inst_ID { get; set; }
        [JsonProperty("Trust_ID")]
        public long? Trust_ID { get; set; }
        [JsonProperty("Inst_FullName")]
        public string Inst_FullName { get; set; }
        [JsonProperty("Inst_Code")]
        public string Inst_Code { get; set; }
        [JsonProperty("Address")]
        public string Address { get; set; }
        [JsonProperty("HOI_Name")]
        public string HOI_Name { get; set; }
        [JsonProperty("Inst_Title")]
        public string Inst_Title { get; set; }
        [JsonProperty("HOI_Designation")]
        public string HOI_Designation { get; set; }
        [JsonProperty("University")]
        public string University { get; set; }
        [JsonProperty("Phone_No")]
        public string Phone_No { get; set; }
        [JsonProperty("Fax_No")]
        public string Fax_No { get; set; }
        [JsonProperty("Email_ID")]
        public string Email_ID { get; set; }
        [JsonProperty("Website")]
        public string Website { get; set; }
        /// <summary>
        /// Year_Establishment is an int?, so a missing year stays null rather than 0.
        /// </summary>
        [JsonProperty("Year_Establishment")]
        public int? Year_Establishment { get; set; }
        [JsonProperty("Trust_Name")]
        public string Trust_Name { get; set; }
        /// <summary>
        /// Logo and icon fields hold strings as received; nothing here combines them with
        /// Application_Path or Software_Link.
        /// </summary>
        [JsonProperty("Inst_Logo_Path")]
        public string Inst_Logo_Path { get; set; }
        [JsonProperty("Trust_Short_Name")]
        public string Trust_Short_Name { get; set; }
        [JsonProperty("AddressLine_Two")]
        public string AddressLine_Two { get; set; }
        /// <summary>
        /// Nullable, so an institute object can arrive without a Current_AY_ID value.
        /// </summary>
        [JsonProperty("Current_AY_ID")]
        public long? Current_AY_ID { get; set; }
        /// <summary>
        /// Color values are plain strings; the class does not parse or check their format.
        /// </summary>
        [JsonProperty("BG_Color")]
        public string BG_Color { get; set; }
        [JsonProperty("Fevicon")]
        public string Fevicon { get; set; }
        [JsonProperty("City_Name")]
        public string City_Name { get; set; }
        [JsonProperty("Application_Registration_Term")]
        public string Application_Registration_Term { get; set; }
        [JsonProperty("Online_Admission_Title")]
        public string Online_Admission_Title { get; set; }
        /// <summary>
        /// Number is a plain int: a missing key leaves 0, and a JSON null makes Newtonsoft.Json
        /// throw by default, unlike the nullable ids above.
        /// </summary>
        [JsonProperty("Number")]
        public int Number { get; set; }
        [JsonProperty("Header_Logo")]
        public string Header_Logo { get; set; }
        [JsonProperty("Software_Link")]
        public string Software_Link { get; set; }
        [JsonProperty("OA_Applicant_Link")]
        public string OA_Applicant_Link { get; set; }
        [JsonProperty("Institute_Type")]
        public string Institute_Type { get; set; }
        [JsonProperty("Top_Bar_Color")]
        public string Top_Bar_Color { get; set; }
        /// <summary>
        /// Holds whatever total the source sends; nothing is summed here.
        /// </summary>
        [JsonProperty("Total_Collection")]
        public decimal? Total_Collection { get; set; }
        [JsonProperty("Application_Path")]
        public string Application_Path { get; set; }
        [JsonProperty("Currency_Symbol")]
        public string Currency_Symbol { get; set; }
        #endregion
    }
}
