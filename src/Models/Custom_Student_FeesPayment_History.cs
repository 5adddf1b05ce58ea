/*
 * Maps one fee payment row from JSON: student and placement ids, receipt number, payment mode,
 * instrument number and voucher status, amounts paid and balances, and caption text. Every
 * property has a JsonProperty naming the key it is read from, identical to the property name.
 * Apart from Date, every value-typed member is nullable.
 */
using Newtonsoft.Json;
using System;
namespace ZensaVik.Models
{
    public class Custom_Student_FeesPayment_History
    {
        [JsonProperty("Student_ID")]
        public long? Student_ID { get; set; } //long null
        [JsonProperty("User_ID")]
        public int? User_ID { get; set; } //int null
        [JsonProperty("Student_Name")]
        public string Student_Name { get; set; } //nvarchar null
        [JsonProperty("AY_Caption")]
        public string AY_Caption { get; set; } //nvarchar null
        [JsonProperty("Balance")]
        public decimal? Balance { get; set; } //decimal null
        [JsonProperty("Currency")]
        public string Currency { get; set; } //varchar null
        [JsonProperty("Currency_Symbol")]
        public string Currency_Symbol { get; set; } //varchar null
        [JsonProperty("Roll_No")]
        public string Roll_No { get; set; } //nvarchar null
        [JsonProperty("Class_Name")]
        public string Class_Name { get; set; } //nvarchar null
        [JsonProperty("Class_ID")]
        public long? Class_ID { get; set; } //long null
        [JsonProperty("Inst_ID")]
        public long? Inst_ID { get; set; } //long null
        [JsonProperty("AY_ID")]
        public long? AY_ID { get; set; } //long null
        [JsonProperty("Program_ID")]
        public long? Program_ID { get; set; } //long null
        [JsonProperty("Allocation_ID")]
        public long? Allocation_ID { get; set; } //long null
        /// <summary>
        /// Date is a plain DateTime, so a missing key leaves DateTime.MinValue and a JSON null
        /// makes Newtonsoft.Json throw by default; Date_String further down is a separate text
        /// field not derived from it.
        /// </summary>
        [JsonProperty("Date")]
        public DateTime Date { get; set; } //datetime not null
        [JsonProperty("Payment_Mode")]
        public string Payment_Mode { get; set; } //nvarchar not null
        [JsonProperty("Receipt_No")]
        public string Receipt_No { get; set; } //nvarchar not null
        [JsonProperty("Total_Paid")]
        public Decimal? Total_Paid { get; set; } //decimal not null
        [JsonProperty("Instrument_No")]
        public string Instrument_No { get; set; } //nvarchar null
        [JsonProperty("Voucher_Status")]
        public string Voucher_Status { get; set; } //nvarchar null
        [JsonProperty("Fee_Receipt_ID")]
        public long? Fee_Receipt_ID { get; set; } //long null
        [JsonProperty("Narration")]
        public string Narration { get; set; }
        /// <summary>
        /// The space before the question mark is only formatting; the type is still a nullable
        /// Boolean.
        /// </summary>
        [JsonProperty("Is_Exception")]
        public Boolean ?Is_Exception { get; set; }
        [JsonProperty("Exception_Message")]
        public string Exception_Message { get; set; }
        [JsonProperty("Inst_Title")]
        public string Inst_Title { get; set; }
        /// <summary>
        /// Total_Paid_Till_Date, Balance_Current and Balance are separate values from the source;
        /// this class does no arithmetic between them or with Total_Paid.
        /// </summary>
        [JsonProperty("Total_Paid_Till_Date")]
        public decimal? Total_Paid_Till_Date { get; set; }
        [JsonProperty("Balance_Current")]
        public decimal? Balance_Current { get; set; }
        [JsonProperty("Date_String")]
        public string Date_String { get; set; }
        [JsonProperty("Total_Fees")]
        public decimal? Total_Fees { get; set; }
        [JsonProperty("Academic_Year_Caption")]
        public string Academic_Year_Caption { get; set; }
        [JsonProperty("FeesID")]
        public long? FeesID { get; set; }
        [JsonProperty("FeesFor")]
        public string FeesFor { get; set; }
    }
}
