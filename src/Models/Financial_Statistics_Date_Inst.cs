/*
 * Holds one institute's fee collections, form sales and registrations, with its names and currency
 * symbol. It also has a Summation field that nothing here fills from the other figures.
 */
namespace ZensaVik.Models
{
    public class Financial_Statistics_Date_Inst
    {
        /// <summary>
        /// Like Open and Hostel below, this is non-nullable, so an unset value reads 0, not null.
        /// </summary>
        public decimal Fees_Collection_Main_Date_Inst { get; set; }
        public decimal? Fees_Collection_Misc_Date_Inst { get; set; }
        public string Message { get; set; }
        public decimal? Fees_Collection_OA_Date_Inst { get; set; }
        public decimal? OA_Form_Sold_Date_Inst { get; set; }
        public int? OA_Registrations_Date_Inst { get; set; }
        public string Inst_FullName { get; set; }
        public string Inst_Title { get; set; }
        public string Currency_Symbol { get; set; }
        public decimal? Summation { get; set; }
        public decimal Fees_Collection_Open_Date_Inst { get; set; }
        public decimal Fees_Collection_Hostel_Date_Inst { get; set; }
        public decimal? Fees_Collection_Trasnport_Date_Inst { get; set; }
    }
}
