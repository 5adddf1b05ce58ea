/*
 * Carries an exam's ids, name and short name together with Is_Exception and Exception_Message;
 * every value-typed member is nullable, so absent values stay null.
 */
using Newtonsoft.Json;
using System;

namespace ZensaVik.Models
{
    public class CustomExamMaster
    {

        public Int64? Exam_Master_ID { get; set; } //Int64 not null
        public string Exam_Name { get; set; }
        public Int64? Exam_Title_ID { get; set; }
        public string Exam_Short_Name { get; set; } //string null 
        public Boolean? Is_Exception { get; set; }
        public string Exception_Message { get; set; }
    }
}
