/*
 * Defines two Newtonsoft.Json shapes for notices: CustomNotices holds one notice's ids, title,
 * text, dates, revocation flag and meeting or event details, and NoticeFiles holds one attached
 * file. A CustomNotices carries its attachments in its NoticeFiles list, so one JSON object can
 * deserialize into a notice together with its files. Every JsonProperty name equals its property
 * name, so the attributes fix the key names rather than rename anything. All value-typed members
 * in both classes are nullable, so keys missing from the JSON leave null instead of a default.
 */
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

namespace ZensaVik.Models
{
    public class CustomNotices
    {
        #region removingKey
        /// <summary>
        /// The region directive only groups these six properties in the editor; it has no effect on
        /// how they serialize.
        /// </summary>
        [JsonProperty("Role_ID")]
        public long? Role_ID { get; set; }

        [JsonProperty("Exception_Message")]
        public string Exception_Message { get; set; }
        [JsonProperty("Is_Exception")]
        public Boolean? Is_Exception { get; set; }
        [JsonProperty("Inst_FullName")]
        public string Inst_FullName { get; set; }
        [JsonProperty("Program_Name")]
        public string Program_Name { get; set; }
        [JsonProperty("Academic_Year_Caption")]
        public string Academic_Year_Caption { get; set; }
        #endregion

        /// <summary>
        /// Each NoticeFiles entry also has a Notice_ID under the same key name, which is what lets
        /// a file be matched back to this notice.
        /// </summary>
        [JsonProperty("Notice_ID")]
        public Int64? Notice_ID { get; set; } //int64 not null
        [JsonProperty("Inst_ID")]        
        public Int64? Inst_ID { get; set; } //Int64 not null
        [JsonProperty("Program_ID")]        
        public Int64? Program_ID { get; set; } //int64 not null
        [JsonProperty("AY_ID")]        
        public Int64? AY_ID { get; set; } //int64 not null
        [JsonProperty("Notice_Request_ID")]        
        public Int64? Notice_Request_ID { get; set; } //int64 null
        [JsonProperty("Class_Title_ID")]        
        public Int64? Class_Title_ID { get; set; } //int64 not null
        [JsonProperty("Division_Title_ID")]        
        public Int64? Division_Title_ID { get; set; } //int64 not null
        [JsonProperty("Notice_Type")]        
        public string Notice_Type { get; set; } //string not null
        [JsonProperty("Notice_Title")]        
        public string Notice_Title { get; set; } //string not null
        [JsonProperty("Notice_Create_Date")]        
        public DateTime? Notice_Create_Date { get; set; } //datetime not null
        [JsonProperty("Notice_Issue_Date")]        
        public DateTime? Notice_Issue_Date { get; set; } //datetime null
        [JsonProperty("Notice_Text")]        
        public string Notice_Text { get; set; } //string not null
        [JsonProperty("Remarks")]        
        public string Remarks { get; set; } //string null
        [JsonProperty("Is_Revoked")]        
        public Boolean? Is_Revoked { get; set; } //Bit null

        //Fields to be used while binding other event type notice        
        [JsonProperty("Meeting_Agenda")]        
        public string Meeting_Agenda { get; set; } //string null
        [JsonProperty("Meeting_Purpose")]        
        public string Meeting_Purpose { get; set; } //string null
        [JsonProperty("Meeting_Venue")]        
        public string Meeting_Venue { get; set; } //string null
        [JsonProperty("Meeting_Date")]        
        public DateTime? Meeting_Date { get; set; } //DateTime Null
        /// <summary>
        /// From_Time and To_Time are full DateTime values rather than TimeSpans, so each carries a
        /// date part as well as a time.
        /// </summary>
        [JsonProperty("From_Time")]        
        public DateTime? From_Time { get; set; } //DateTime null
        [JsonProperty("To_Time")]        
        public DateTime? To_Time { get; set; } //Date Time null
        [JsonProperty("Identification_Marks")]        
        public string Identification_Marks { get; set; } //string null
        [JsonProperty("Contact_Person_Name")]        
        public string Contact_Person_Name { get; set; } //string null
        [JsonProperty("Event_ID")]
        public Int64? Event_ID { get; set; } //Int64 null
        [JsonProperty("Event_Name")]        
        public string Event_Name { get; set; } //string null
        [JsonProperty("Class_Title_Name")]        
        public string Class_Title_Name { get; set; } //string null

        [JsonProperty("Program_Caption")]
        public string Program_Caption { get; set; }

        [JsonProperty("Class_Caption")]
        public string Class_Caption { get; set; }
        /// <summary>
        /// The text form of the issue date is a separate field from Notice_Issue_Date; nothing in
        /// this class keeps the two in step, so whoever fills one must fill the other.
        /// </summary>
        [JsonProperty("Notice_Issue_DateString")]
        public string Notice_Issue_DateString { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null when the JSON omits the key; code that enumerates
        /// it must check for null rather than expect an empty list.
        /// </summary>
        [JsonProperty("NoticeFiles")]
        public List<NoticeFiles> NoticeFiles { get; set; }
        /// <summary>
        /// The only member of this class without a JsonProperty attribute; Newtonsoft.Json still
        /// binds it by its own name if a matching key is present.
        /// </summary>
        public string Download_Text { get; set; }
    }
    /// <summary>
    /// One attachment row: the file name and path are separate strings, and Notice_Title is read
    /// from its own key, independent of the parent notice object.
    /// </summary>
    public class NoticeFiles
    {
        #region
        [JsonProperty("Notice_File_ID")]
        public Int64? Notice_File_ID { get; set; }
        [JsonProperty("Notice_ID")]
        public Int64? Notice_ID { get; set; }
        [JsonProperty("Upload_File")]
        public string Upload_File { get; set; }
        [JsonProperty("Upload_File_Path")]
        public string Upload_File_Path { get; set; }
        [JsonProperty("Notice_Title")]
        public string Notice_Title { get; set; }
        #endregion
    }
}
