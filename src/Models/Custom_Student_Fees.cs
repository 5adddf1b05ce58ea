/*
 * Maps one student fee record from JSON: the student's placement ids, fee totals, paid and balance
 * amounts, scholarship and government-share amounts, currency symbol and payment switches. Each
 * property carries a JsonProperty equal to its name, so renaming a property while leaving its
 * attribute unchanged keeps the JSON key the same. Every member except PayOnline is nullable, so
 * keys missing from the response leave null.
 */
using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    public class Custom_Student_Fees
    {
        [JsonProperty("Inst_ID")]
        public long? Inst_ID { get; set; }
        [JsonProperty("Program_ID")]
        public long? Program_ID { get; set; }
        [JsonProperty("AY_ID")]
        public long? AY_ID { get; set; }
        [JsonProperty("Class_ID")]
        public long? Class_ID { get; set; }
        [JsonProperty("Student_ID")]
        public long? Student_ID { get; set; }
        [JsonProperty("Allocation_ID")]
        public long? Allocation_ID { get; set; }
        [JsonProperty("GR_No")]
        public string GR_No { get; set; }
        [JsonProperty("Student_Name")]
        public string Student_Name { get; set; }
        [JsonProperty("Roll_No")]
        public string Roll_No { get; set; }
        [JsonProperty("Number")]
        public int? Number { get; set; }
        [JsonProperty("Total_Amount")]
        public decimal? Total_Amount { get; set; }
        [JsonProperty("Balance_Amount")]
        public decimal? Balance_Amount { get; set; }
        /// <summary>
        /// Total_Fees and Total_Paid sit beside Total_Amount and Balance_Amount as independent
        /// values; the class computes no balance from them.
        /// </summary>
        [JsonProperty("Total_Fees")]
        public Decimal? Total_Fees { get; set; }
        [JsonProperty("Total_Paid")]
        public Decimal? Total_Paid { get; set; }
        [JsonProperty("Fees_Student_Fee_ID")]
        public long? Fees_Student_Fee_ID { get; set; }
        [JsonProperty("Fees_Class_Fees_ID")]
        public long? Fees_Class_Fees_ID { get; set; }
        [JsonProperty("Structure_Code")]
        public string Structure_Code { get; set; }
        /// <summary>
        /// This and the other members ending in Title are decimal amounts, not text; a JSON string
        /// that is not a number fails to deserialize into them.
        /// </summary>
        [JsonProperty("Fees_Balance_Title")]
        public decimal? Fees_Balance_Title { get; set; }
        [JsonProperty("Fees_Title_ID")]
        public long? Fees_Title_ID { get; set; }
        [JsonProperty("Payment_Text")]
        public string Payment_Text { get; set; }
        [JsonProperty("Show_Full_Balance")]
        public bool? Show_Full_Balance { get; set; }
        [JsonProperty("Random_Payment")]
        public bool? Random_Payment { get; set; }
        [JsonProperty("Scholarship_Setting_ID")]
        public long? Scholarship_Setting_ID { get; set; }
        [JsonProperty("Scholarship_Amount")]
        public decimal? Scholarship_Amount { get; set; }
        /// <summary>
        /// The attribute's spelling is the exact key read from the JSON, so changing it changes
        /// which key fills this property.
        /// </summary>
        [JsonProperty("Scholarhsip_Sanctioned")]
        public decimal? Scholarhsip_Sanctioned { get; set; }
        [JsonProperty("Government_Share_Title")]
        public decimal? Government_Share_Title { get; set; }
        [JsonProperty("Scholarship_Amount_Title")]
        public decimal? Scholarship_Amount_Title { get; set; }
        [JsonProperty("Scholarhsip_Sanctioned_Title")]
        public decimal? Scholarhsip_Sanctioned_Title { get; set; }
        [JsonProperty("Currency_Symbol")]
        public string Currency_Symbol { get; set; }

        /// <summary>
        /// PayNow is a string, separate from PayOnline and Pay_Online below.
        /// </summary>
        [JsonProperty("PayNow")]
        public string PayNow { get; set; }
        [JsonProperty("Category_ID")]
        public long? Category_ID { get; set; }
        [JsonProperty("AY_All_Fees_Balance")]
        public decimal? AY_All_Fees_Balance { get; set; }
        [JsonProperty("Class_Name")]
        public string Class_Name { get; set; }
        [JsonProperty("Academic_Year_Caption")]
        public string Academic_Year_Caption { get; set; }

        [JsonProperty("Balance_Goverment_Payable")]
        public decimal? Balance_Goverment_Payable { get; set; }
        /// <summary>
        /// PayOnline is a non-nullable int: a missing key leaves 0, and a JSON null makes
        /// Newtonsoft.Json throw by default.
        /// </summary>
        [JsonProperty("PayOnline")]
        public int PayOnline { get; set; }
        /// <summary>
        /// Pay_Online is read from its own key as a nullable bool; nothing in the class keeps it in
        /// step with PayOnline.
        /// </summary>
        [JsonProperty("Pay_Online")]
        public bool? Pay_Online { get; set; }
    }
}
