/*
 * Describes one payable fee instalment for a student, with ids, an applicable amount and display
 * text; each field is nullable or a string.
 */
namespace ZensaVik.Models
{
    public class Custom_Fees_Installment
    {
        public long? Inst_ID { get; set; }
        public long? Fees_Installment_Settings_ID { get; set; }
        public long? Student_ID { get; set; }
        public long? Allocation_ID { get; set; }
        public long? Fees_Student_Fee_ID { get; set; }
        public decimal? Installment_Applicable { get; set; }
        public string Payment_Text { get; set; }
        public string Student_Name { get; set; }
        public string Default_Narration { get; set; }
        /// <summary>
        /// Installment_No is a string, so an ordinal sort puts "10" before "2".
        /// </summary>
        public string Installment_No { get; set; }
        public string PayNow { get; set; }
        public string Academic_Year_Caption { get; set; }
        public string Class_Name { get; set; }
    }
}
