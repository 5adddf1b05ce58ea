/*
 * Pairs a nullable class id and a name with Is_Exception and Exception_Message fields.
 */
using System;

namespace ZensaVik.Models
{
    public class Custom_Class
    {
        public Int64? Class_ID { get; set; } //Int64 not null
        public string Class_Name { get; set; }
        public Boolean? Is_Exception { get; set; }
        public string Exception_Message { get; set; }
    }
}
