/*
 * Holds one message row with separate text, detailed text and date fields for MessageSendToMe and
 * MessageSendFromMe, plus a row Date, sender and receiver names and a BG string; no field is
 * derived from another.
 */
using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    public class Custom_PTM
    {
        public Int64? App_CT_Message_ID { get; set; }
        public string MessageSendToMe { get; set; }
        public string MessageSendFromMe { get; set; }
        public DateTime? MessageSendFromMe_Date { get; set; }
        public DateTime? MessageSendToMe_Date { get; set; }
        public DateTime? Date { get; set; }
        public string From_Name { get; set; }
        public string To_Name { get; set; }
        public string BG { get; set; }
        public string MessageSendFromMe_Detailed { get; set; }
        public string MessageSendToMe_Detailed { get; set; }
    }
}
