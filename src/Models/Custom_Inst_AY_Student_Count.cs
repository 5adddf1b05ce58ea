/*
 * Holds a nullable decimal Count labeled by institute full name, title and AY_Caption.
 */
using Newtonsoft.Json;

namespace ZensaVik.Models
{
    public class Custom_Inst_AY_Student_Count
    {
        public decimal? Count { get; set; }
        public string Inst_FullName { get; set; }
        public string Inst_Title { get; set; }
        public string AY_Caption { get; set; }
    }
}
