/*
 * Describes a miscellaneous fee line with payable amount, amount, CGST and SGST percentages and
 * total tax. Each value is stored separately, and nothing here computes tax from the percentages.
 */
namespace ZensaVik.Models
{
    public class Fees_Student_Misc
    {
        public long? Fee_Misc_Structure_ID { set; get; }
        public long? Fees_Misc_Student_ID { set; get; }
        public long? Fees_Title_ID { set; get; }
        public decimal? Amount_Payable { set; get; }
        public decimal? Amount { get; set; }
        public decimal? CGST_Percentage { get; set; }
        public decimal? SGST_Percentage { get; set; }
        public decimal? Total_Tax { get; set; }

        public string Fees_Title_Name { get; set; }
        public string Class_Name { get; set; }
        public string Payment_Mode_Name { get; set; }
    }
}
