/*
 * Holds one row of a miscellaneous payment history: student and class context, a receipt with
 * amount, mode and instrument number, and totals. Date is a non-nullable DateTime, so it reads
 * DateTime.MinValue when unset, while all other value fields are nullable.
 */
using System;

namespace ZensaVik.Models
{
    public class Payment_History_Misc
    {
        public long? Student_ID { get; set; }
        public int? User_ID { get; set; }
        public string Student_Name { get; set; }
        public string AY_Caption { get; set; }
        /// <summary>
        /// Balance, Total_Paid and Total_Fees are independent decimal? values, and no member
        /// computes Balance from the other two.
        /// </summary>
        public decimal? Balance { get; set; }
        public string Currency { get; set; }
        public string Currency_Symbol { get; set; }
        public string Roll_No { get; set; }
        public string Class_Name { get; set; }
        public long? Class_ID { get; set; }
        public long? Inst_ID { get; set; }
        public long? AY_ID { get; set; }
        public long? Program_ID { get; set; }
        public long? Allocation_ID { get; set; }
        public DateTime Date { get; set; }
        public string Payment_Mode_Name { get; set; }
        public string Receipt_No { get; set; }
        public decimal? Total_Paid { get; set; }
        /// <summary>
        /// Currency_Symbol_Total_Paid and the two date strings, Date_String and DateString, are
        /// separate text fields and are not derived from Total_Paid or Date.
        /// </summary>
        public string Currency_Symbol_Total_Paid { get; set; }
        public string Instrument_No { get; set; }
        public string Voucher_Status { get; set; }
        public long? Fee_Receipt_ID { get; set; }
        public string Narration { get; set; }
        public bool? Is_Exception { get; set; }
        public string Exception_Message { get; set; }
        public string Inst_Title { get; set; }
        public string Date_String { get; set; }
        public string DateString { get; set; }
        public decimal? Total_Fees { get; set; }
        public string Academic_Year_Caption { get; set; }
        public long? FeesID { get; set; }
        public string FeesFor { get; set; }
        public string Fees_Title_Name { get; set; }
    }
}
