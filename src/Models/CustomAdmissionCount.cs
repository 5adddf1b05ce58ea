/*
 * Holds one admission summary row per program and academic year: an admission count, a prospectus
 * count and amount, an online-admission flag and institute details. Every field is nullable or a
 * string, so unset values stay null.
 */
namespace ZensaVik.Models
{
    public class CustomAdmissionCount
    {
        public int? Admission_Count { get; set; }
        public long? Program_ID { get; set; }
        public string AY_Caption { get; set; }
        public string Program_Name { get; set; }
        public string Inst_Title { get; set; }
        public string Student_Type { get; set; }
        public int? Prospectus_Count_DateRange { get; set; }
        public decimal? Prospectus_Amount_DateRange { get; set; }
        public bool? Open_For_OA { get; set; }
        public string Program_Caption { get; set; }
        public long? Inst_ID { get; set; }
    }
}
