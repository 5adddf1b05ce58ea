/*
 * Describes one table's change counts: its names, a PK_Field name, three query strings and the
 * matching add, delete and cancel counts. The class never runs the queries; it only holds their
 * text and whatever counts are assigned.
 */
using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    public class Custom_Table_History
    {
        public int? Sr_No { get; set; }
        public string Table_Name { get; set; }
        public string User_Friendly_Name { get; set; }
        public string PK_Field { get; set; }
        public string AddCount_Query { get; set; }
        public string DeleteCount_Query { get; set; }
        public string CancelCount_Query { get; set; }
        public Int32? AddCount { get; set; }
        public int? DeleteCount { get; set; }
        public int? CancelCount { get; set; }
    }

}
