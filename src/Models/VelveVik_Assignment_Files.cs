/*
 * Holds one assignment file row: file and assignment ids, Upload and Upload_Path strings, and
 * exception fields, all bound by property name.
 */
using System;

namespace ZensaVik.Models
{
    public class VelveVik_Assignment_Files
    {
        //VelveVik_Assignment_Files_sp_Custom_Get_Student
        public Int64? Assignment_File_ID { get; set; } //Int64 not null
        public Int64? Assignment_ID { get; set; } //Int64 null
        public string Upload_Path { get; set; }
        public Boolean? Is_Exception { get; set; }
        public string Exception_Message { get;set; }
        public string Upload { get; set; }

    }
}
