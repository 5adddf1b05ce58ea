/*
 * Holds one program's fee collections, form sales and registrations, with institute and program
 * names, a currency symbol and a Summation field that is not computed here.
 */
namespace ZensaVik.Models
{
    public class Financial_Statistics_Date_Prog
    {
        /// <summary>
        /// Only this collection is non-nullable, so an unset value reads 0.
        /// </summary>
        public decimal Fees_Collection_Main_Date_Prog { get; set; }
        public decimal? Fees_Collection_Misc_Date_Prog { get; set; }
        public string Message { get; set; }
        public decimal? Fees_Collection_OA_Date_Prog { get; set; }
        public decimal? OA_Form_Sold_Date_Prog { get; set; }
        public int? OA_Registrations_Date_Prog { get; set; }
        public string Inst_FullName { get; set; }
        public string Inst_Title { get; set; }
        public string Program_Name { get; set; }
        public string Currency_Symbol { get; set; }
        public decimal? Summation { get; set; }
    }
}
