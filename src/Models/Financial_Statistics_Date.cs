/*
 * Holds one date's financial figures: fee collections by kind, form sales and registrations,
 * income, expense, cash flows and profit. It also carries the date, its financial year, and
 * display strings and colours for the day-on-day differences. No totals or differences are
 * computed here.
 */
using System;

namespace ZensaVik.Models
{
    public class Financial_Statistics_Date
    {
        /// <summary>
        /// Main, Open and Hostel collections are non-nullable decimals, so an unset value reads 0
        /// while the nullable figures read null.
        /// </summary>
        public decimal Fees_Collection_Main_Date { get; set;}
        public decimal? Fees_Collection_Misc_Date { get; set; }
        public string Message { get; set; }
        public decimal? Fees_Collection_OA_Date { get; set; }
        public decimal? OA_Form_Sold_Date { get; set; }
        public int? OA_Registrations_Date { get; set; }
        public decimal Fees_Collection_Open_Date { get; set; }
        public decimal Fees_Collection_Hostel_Date { get; set; }
        public decimal? Fees_Collection_Trasnport_Date { get; set; }
        public decimal? Expense_FA { get; set; }
        public decimal? Income_FA { get; set; }
        public decimal? FA_Cash_Payment { get; set; }
        public decimal? FA_Cash_Receipt { get; set; }
        public DateTime? Date { get; set; }
        public string Date_String { get; set; }
        public long? FY_ID { get; set; }
        public string FY_Caption { get; set; }
        public decimal? Total_Income { get; set; }
        public decimal? Income_Difference_Day { get; set; }
        public decimal? Expense_Difference_Day { get; set; }
        public string IncomeStatement { get; set; }
        public string ExpenseStatement { get; set; }
        public string Income_Diff_Color { get; set; }
        public string Expense_Diff_Color { get; set; }
        public string Currency_Symbol { get; set; }
        public decimal? Profit { get; set; }
        public decimal? Profit_Previous_Day { get; set; }
    }
}
