/*
 * Holds one time-table entry together with menu-style fields: Title, Module_Icon and a System.Type
 * in TargetType sit beside time-table, institute, class, subject and teacher ids, date and time
 * values, names and day fields. Only From_Time and To_Time carry JsonProperty attributes, and
 * their names match the properties, so every member binds by its property name. No member is
 * computed from another.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Models
{
    public class Custom_TimeTableInfo
    {
        #region custom
        public string Title { get; set; }
        public string Module_Icon { get; set; }
        /// <summary>
        /// Unlike the other members, TargetType stores a System.Type object rather than a plain
        /// data value.
        /// </summary>
        public Type TargetType { get; set; }
        public Int64? Time_Table_ID { get; set; }
        public Int64? Inst_ID { get; set; }
        public Int64? Program_ID { get; set; }
        public Int64? AY_ID { get; set; }
        public string Date_String { get; set; }
        public Int64? Specialization_ID { get; set; }
        public Int64? Class_Title_ID { get; set; }
        public Int64? Division_Title_ID { get; set; }
        public Int64? Class_ID { get; set; }
        public Int64? Subject_Title_ID { get; set; }
        public Int64? Main_Subject_ID { get; set; }
        public Int64? Sub_Subject_ID { get; set; }
        public Int64? Semester_ID { get; set; }
        public string Subject_Code { get; set; }
        public Int64? Lesson_Topic_ID { get; set; }
        public Int64? Employee_ID { get; set; }
        /// <summary>
        /// From_Date, To_Date and Date are three independent nullable dates; none is checked
        /// against the others.
        /// </summary>
        public DateTime? From_Date { get; set; }
        public DateTime? To_Date { get; set; }
        public DateTime? Date { get; set; }
        [JsonProperty("From_Time")]
        public DateTime? From_Time { get; set; } //datetime
        [JsonProperty("To_Time")]
        public DateTime? To_Time { get; set; } //datetime
        public string Inst_Code { get; set; }
        public string Division { get; set; }
        public string Academic_Year { get; set; }
        public string Class { get; set; }
        public string Class_Division { get; set; }
        public string Course { get; set; }
        public string Inst_FullName { get; set; }
        public Int64? Trust_ID { get; set; }
        public string Trust_Name { get; set; }
        public string First_Name { get; set; }
        public string Middle_Name { get; set; }
        public string Last_Name { get; set; }
        public string Employee_Name { get; set; }
        public string HOI_Name { get; set; }
        public string HOI_Designation { get; set; }
        public Boolean? Is_Break { get; set; }
        public string Short_Name { get; set; }
        public string Day { get; set; }
        public int? Day_Number { get; set; }
        public string Subject_Name { get; set; }
        public string Subject_Short_Name { get; set; }
        /// <summary>
        /// DateOnly is declared as int?, a number kept apart from the Date value and from
        /// Day_Number.
        /// </summary>
        public int? DateOnly { get; set; }
        public string Schedule_Type { get; set; }
        public string Coordinator { get; set; }
        public Boolean? Is_Weekly_Pattern { get; set; }

        /// <summary>
        /// From_TimeString and To_TimeString are independent strings; setting From_Time or To_Time
        /// does not fill them.
        /// </summary>
        public string From_TimeString { get; set; }

        public string To_TimeString { get; set; }

        #endregion

        public Boolean? Is_Exception { get; set; } //Boolean not null
        public string Exception_Message { get; set; } //nvarchar not null

    }
}
