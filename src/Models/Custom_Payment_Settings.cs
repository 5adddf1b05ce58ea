/*
 * Pairs institute and program ids with a service provider name and a payment type, with no logic.
 */
namespace ZensaVik.Models
{
    public class Custom_Payment_Settings
    {
        public long? Payment_Settings_ID { get; set; }
        public long? Inst_ID { get; set; }
        public long? Program_ID { get; set; }
        public string Service_Provider { get; set; }
        public string Payment_Type { get; set; }
    }
}
